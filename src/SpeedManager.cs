using UnityEngine;

/// <summary>
/// A runner's forward speed: it grows from InitSpeed to MaxSpeed, is DashRate times faster while
/// dashing, and is zero while paused or disabled (the hero is dead). m_pIns is the hero's; a PK
/// rival (tagged Rival) has its own.
/// </summary>
public class SpeedManager : MonoBehaviour
{
    public static SpeedManager m_pIns = null;
    /// <summary>A revive slows down runs faster than this by REVIVE_REDUCE_SPEED.</summary>
    public const float REVIVE_TEST_SPEED = 14f;
    public const float REVIVE_REDUCE_SPEED = 3f;

    public float InitSpeed = 10f;
    public float MaxSpeed = 20f;
    public float Acceleration = 0.1f;
    public float DashRate = 2f;

    public float speed { get; private set; }
    private bool m_bPause = true;
    private bool m_bEnable = true;
    private float dashTime;

    void Awake()
    {
        if (!CompareTag(CommonStr.Instance.RivalStr)) m_pIns = this;
        speed = InitSpeed;
    }

    public bool IsDash
    {
        get { return dashTime > 0f; }
    }

    /// <summary>
    /// The distance a frame moves the hero forward.
    /// </summary>
    public float CurSpeed
    {
        get
        {
            if (m_bPause || !m_bEnable) return 0f;
            return IsDash ? speed * DashRate : speed;
        }
    }

    void Update()
    {
        if (CurSpeed > 0f)
        {
            speed = Mathf.Min(MaxSpeed, speed + Acceleration * Time.deltaTime);
            dashTime -= Time.deltaTime;
        }
    }

    public void Pause(bool _pause)
    {
        m_bPause = _pause;
    }

    public void SetEnable(bool _enable)
    {
        m_bEnable = _enable;
    }

    public void Reset(bool _resetSpeed)
    {
        if (_resetSpeed) speed = InitSpeed;
        m_bEnable = true;
        dashTime = 0f;
    }

    public void ChangeSpeed(float _delta)
    {
        speed = Mathf.Clamp(speed + _delta, 0f, MaxSpeed);
    }

    public void StartDash(float _time)
    {
        dashTime = _time;
    }

    public void AddDashTime(float _time)
    {
        dashTime += _time;
    }
}
