using UnityEngine;

/// <summary>
/// The hero's flight (the plane items): up at FlyHeight, above the obstacles, for a given time.
/// </summary>
public class FlyControl : MonoBehaviour
{
    public static FlyControl m_pIns = null;
    public float FlyHeight = 4f;
    public bool BeInAir { get; private set; }
    private float flyTime;

    void Awake()
    {
        m_pIns = this;
    }

    public void Init()
    {
        BeInAir = false;
        flyTime = 0f;
        CameraFocus.m_pIns.SetFlyState(false);
    }

    public void StartFly(float _time)
    {
        BeInAir = true;
        flyTime = _time;
        CameraFocus.m_pIns.SetFlyState(true);
    }

    void Update()
    {
        if (!BeInAir || GameUIController.m_pIns.m_PauseGame) return;
        flyTime -= Time.deltaTime;
        if (flyTime <= 0f) Init();
    }
}
