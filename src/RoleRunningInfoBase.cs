using GameLogicNew.RoleLogicNew;

/// <summary>
/// A hero's saved state: whether the player has it, and the levels of its properties.
/// </summary>
public class RoleRunningInfoBase
{
    private readonly int roleType;

    public RoleRunningInfoBase(int _roleType)
    {
        roleType = _roleType;
        HERO_STATE start = _roleType == HeroType.BHSon ? HERO_STATE.EQUIP : HERO_STATE.UNACTIVE;
        HeroState = (HERO_STATE)LocalInfoLogic.m_pIns.GetInt("HeroState" + _roleType, (int)start);
    }

    public HERO_STATE HeroState { get; private set; }

    public void ChangeState(HERO_STATE _state)
    {
        HeroState = _state;
        LocalInfoLogic.m_pIns.SetInt("HeroState" + roleType, (int)_state);
    }

    /// <summary>
    /// From 1 up to GameRunningData.RoleLevelMaxValue.
    /// </summary>
    public int GetPropertyCurLevel(RolePropertyType _type)
    {
        return LocalInfoLogic.m_pIns.GetInt("HeroLevel" + roleType + _type, 1);
    }

    public void UpgradeProperty(RolePropertyType _type)
    {
        LocalInfoLogic.m_pIns.SetInt("HeroLevel" + roleType + _type, GetPropertyCurLevel(_type) + 1);
    }
}
