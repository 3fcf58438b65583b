using UnityEngine;

/// <summary>
/// The run's camera: follows the hero from behind, higher while flying, with the pitch of the
/// current scene (normal, portal, sea).
/// </summary>
public class CameraFocus : MonoBehaviour
{
    public static CameraFocus m_pIns = null;
    public Vector3 Offset = new Vector3(0, 4, -7);
    public Vector3 FlyOffset = new Vector3(0, 8, -9);
    public float FollowRate = 5f;
    public float NormalPitch = 20f;
    public float PortalPitch = 10f;
    public float SeaPitch = 30f;
    public Animation StartAnim;
    private bool flying;

    void Awake()
    {
        m_pIns = this;
        ResetToInit();
    }

    private Vector3 target
    {
        get
        {
            Vector3 hero = RoleControl.m_pIns.transform.position;
            return new Vector3(hero.x, 0, hero.z) + (flying ? FlyOffset : Offset);
        }
    }

    void LateUpdate()
    {
        transform.position = Vector3.Lerp(transform.position, target, FollowRate * Time.deltaTime);
    }

    public void ChangeNormalQua()
    {
        transform.rotation = Quaternion.Euler(NormalPitch, 0, 0);
    }

    public void ChangePortalQua()
    {
        transform.rotation = Quaternion.Euler(PortalPitch, 0, 0);
    }

    public void ChangeSeaQua()
    {
        transform.rotation = Quaternion.Euler(SeaPitch, 0, 0);
    }

    public void SetFlyState(bool _fly)
    {
        flying = _fly;
    }

    public void StartAnim_Begin()
    {
        StartAnim.Play("CameraStart");
    }

    /// <summary>
    /// Puts the camera right behind the hero at once (after a revive).
    /// </summary>
    public void Reset()
    {
        transform.position = target;
    }

    public void ResetToInit()
    {
        flying = false;
        ChangeNormalQua();
        transform.position = Offset;
    }
}
