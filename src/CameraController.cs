using UnityEngine;

/// <summary>
/// The role camera that shows the hero model in the menus: placed for the character panel or the
/// main panel, and off during a run.
/// </summary>
public class CameraController : MonoBehaviour
{
    public static CameraController m_pIns = null;
    public Camera RoleCamera;
    public Vector3 MainPanelPos = new Vector3(0, 1, -4);
    public Vector3 CharacterPanelPos = new Vector3(-1, 1, -3);

    void Awake()
    {
        m_pIns = this;
    }

    public void MainPanelRoleResetCamera()
    {
        RoleCamera.gameObject.SetActive(true);
        RoleCamera.transform.localPosition = MainPanelPos;
    }

    public void CharacterPanelRoleSetCamera()
    {
        RoleCamera.gameObject.SetActive(true);
        RoleCamera.transform.localPosition = CharacterPanelPos;
    }

    public void CharacterPanelRoleResetCamera()
    {
        RoleCamera.gameObject.SetActive(false);
    }
}
