using UnityEngine;

/// <summary>
/// The hero's death: how it died, its fall, and the reset for a revive or a new run.
/// </summary>
public class DeathControl : MonoBehaviour
{
    public static DeathControl m_pIns = null;
    public bool IsDead { get; private set; }
    public DEATH_TYPE DeathType { get; private set; }

    void Awake()
    {
        m_pIns = this;
    }

    public void Die(DEATH_TYPE _deathType)
    {
        IsDead = true;
        DeathType = _deathType;
        RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<DynamicAnimControl4Hero>().CrossFade("death");
    }

    public void Reset()
    {
        IsDead = false;
    }
}
