using UnityEngine;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// A ranked runner's hero and suit in detail, with buttons to buy what the player lacks of them.
/// </summary>
public class RankDetailPanel : BaseWin
{
    public static RankDetailPanel m_pIns;
    public int CurRoleType = HeroType.XiaoMing;
    public int CurSuitNum = 2;
    public GameObject BuyRoleBtn;
    public GameObject BuySuitBtn;

    void Awake()
    {
        m_pIns = this;
    }

    void OnEnable()
    {
        RefreshBtnShow();
    }

    public bool IsXiaoMing()
    {
        return CurRoleType == HeroType.XiaoMing;
    }

    /// <summary>
    /// The hero's button shows until the hero is owned, then the suit's until the suit is.
    /// </summary>
    public void RefreshBtnShow()
    {
        bool roleOwned = GameRunningData.m_pIns.LoadedHeroInfoMap[CurRoleType].RoleRunningInfoObj.HeroState >= HERO_STATE.ACTIVE;
        BuyRoleBtn.SetActive(!roleOwned);
        BuySuitBtn.SetActive(roleOwned && !Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(CurRoleType, CurSuitNum));
    }

    public void Invoke_BuyRole()
    {
        SuitCharacterPanel.m_pInstance.ShowUnlockNewRolePop(CurRoleType);
    }

    public void Invoke_BuySuit()
    {
        SuitCharacterPanel.m_pInstance.ShowBuyNewSuitPop(CurRoleType, CurSuitNum);
    }

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }
}
