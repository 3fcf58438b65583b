using UnityEngine;

/// <summary>
/// The mud trap: mud slows the run by SlowSpeed for MudTime seconds.
/// </summary>
public class MudTrpLogic : MonoBehaviour
{
    public static MudTrpLogic m_pIns = null;
    public float SlowSpeed = 4f;
    public float MudTime = 2f;
    public bool InMud { get; private set; }

    void Awake()
    {
        m_pIns = this;
    }

    public void EnterMud()
    {
        if (InMud) return;
        InMud = true;
        SpeedManager.m_pIns.ChangeSpeed(-SlowSpeed);
        Invoke("ResetMud", MudTime);
    }

    public void ResetMud()
    {
        CancelInvoke();
        if (!InMud) return;
        InMud = false;
        SpeedManager.m_pIns.ChangeSpeed(SlowSpeed);
    }
}
