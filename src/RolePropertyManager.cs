using UnityEngine;

/// <summary>
/// Gives the heroes' display names, as the hero config holds them.
/// </summary>
public class RolePropertyManager : MonoBehaviour
{
    public static RolePropertyManager m_pIns;

    void Awake()
    {
        m_pIns = this;
    }

    public string GetRoleName(int _roleType)
    {
        return GameRunningData.m_pIns.LoadedHeroInfoMap[_roleType].RoleConfigInfoObj.CurRoleName;
    }
}
