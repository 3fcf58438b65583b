using System.Collections.Generic;
using UnityEngine;
using GameLogicNew.RoleLogicNew;
using GameLogicNew.ItemLogic;

/// <summary>
/// The run's screen: score, coins, distance and HP, the prop buttons (buy and use), pause, the
/// revive offer, distance tips, the end of a PK round, and the button of the next role to unlock.
/// </summary>
public class MainPanelLogic : MonoBehaviour
{
    public static MainPanelLogic m_pIns;

    public UILabel ScoreTxt, CoinTxt, DistanceTxt, HPTxt, DistanceTipTxt, ResurrectCostTxt, LockRoleTxt;
    public UILabel HPTipAddTxt, HPTipReduceTxt;
    /// <summary>The PK rival's HP bar.</summary>
    public UISprite HPSprite;
    public GameObject ResurrectTip, PauseObj, LockBtn;
    public Animation ReviveAnim;
    public ItemInMainPanelShop IPDashShop, IPShieldShop, IPHealHPShop;
    public int ReviveGem = 5;
    public int SuperReviveGem = 10;

    public UILabel FormerScore, LatterScore;
    public UISprite FormerName, LatterName, ExceedPic, GameIcon;
    public GameObject FormerDesc;
    public Animation ExceedAnim;

    /// <summary>The score shown, catching up with the run's score.</summary>
    [HideInInspector] public int SumDeltaScore;
    /// <summary>A second revive in a run is the super revive, paid with more gems.</summary>
    [HideInInspector] public bool SuperReviveFlag;
    /// <summary>A prop to buy once a purchase brings the money: 1 dash, 2 shield, else heal.</summary>
    [HideInInspector] public bool buyItem;
    [HideInInspector] public int buyItemIndex;

    private readonly List<ItemInMainPanelShop> usingShops = new List<ItemInMainPanelShop>();
    private int curUnlockRole = -1;

    void Awake()
    {
        m_pIns = this;
    }

    void Update()
    {
        var info = RoleRunLogic.m_pIns.CurStatisticsInfo;
        SumDeltaScore = Mathf.Min(info.Score, SumDeltaScore + Mathf.Max(1, (info.Score - SumDeltaScore) / 5));
        ScoreTxt.SetText(SumDeltaScore);
        CoinTxt.SetText(info.Gold);
        DistanceTxt.SetText((int)info.Length + "m");
        if (GameUIController.m_pIns.m_PauseGame) return;
        foreach (var shop in usingShops.ToArray())
        {
            shop.AddCondition(Time.deltaTime);
            shop.CallUpdate();
            if (!shop.IsFinish()) continue;
            shop.ResetEffectProgress();
            usingShops.Remove(shop);
        }
    }

    public void GameStart()
    {
        ResurrectTip.SetActive(false);
        PauseObj.SetActive(false);
        DistanceTipTxt.SetText(string.Empty);
        RefreshHP();
    }

    public void InitShow()
    {
        InitItemBtn();
        RefreshLockBtn();
        RefreshHP();
    }

    public void InitItemBtn()
    {
        usingShops.Clear();
        foreach (var shop in new[] { IPDashShop, IPShieldShop, IPHealHPShop })
        {
            shop.ResetEffectProgress();
            shop.Init();
        }
    }

    public void RefreshHP()
    {
        HPTxt.SetText("HP " + RoleRunLogic.m_pIns.HP);
    }

    public void Invoke_Pause()
    {
        GameUIController.m_pIns.PauseGame(true);
        PauseObj.SetActive(true);
    }

    /// <summary>
    /// Leaves the pause: play goes on after the count.
    /// </summary>
    public void Invoke_GoOn()
    {
        PauseObj.SetActive(false);
        CountDownLogic.m_pIns.CountDownStart();
    }

    /// <summary>
    /// Leaves the run for the title screen.
    /// </summary>
    public void Invoke_Return()
    {
        ResurrectTip.SetActive(false);
        PauseObj.SetActive(false);
        GameUIController.m_pIns.ResetGame();
        UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
    }

    #region 道具
    public void Invoke_BuyIPDash() { buy(IPDashShop, 1); }
    public void Invoke_BuyIPShield() { buy(IPShieldShop, 2); }
    public void Invoke_BuyIPHealHP() { buy(IPHealHPShop, 3); }
    public void Invoke_UseIPDash() { use(IPDashShop); }
    public void Invoke_UseIPShield() { use(IPShieldShop); }
    public void Invoke_UseIPHealHP() { use(IPHealHPShop); }

    /// <summary>
    /// When the money is short, the prop is remembered to be bought after a purchase.
    /// </summary>
    private void buy(ItemInMainPanelShop _shop, int _index)
    {
        int before = ItemClassManager.m_pIns.GetItemSurplusNumber(_shop.CurItemType);
        buyItem = _shop.Invoke_BuyBeginItem() == before;
        buyItemIndex = _index;
    }

    private void use(ItemInMainPanelShop _shop)
    {
        if (_shop.Invoke_UseBeginItem() != -1 && !usingShops.Contains(_shop)) usingShops.Add(_shop);
    }

    /// <summary>
    /// The tutorial puts a shield on the hero, giving one if the player has none.
    /// </summary>
    public void ForceUseShield()
    {
        if (ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IPShield) < 1)
        {
            ItemClassManager.m_pIns.GetItem(ItemType.IPShield, 1, false);
        }
        use(IPShieldShop);
    }
    #endregion

    #region 复活
    public void ShowResurrectTipReal()
    {
        SuperReviveFlag = RoleRunLogic.m_pIns.CurStatisticsInfo.ReviveCount > 0;
        ResurrectTip.SetActive(true);
        ResurrectCostTxt.SetText(SuperReviveFlag ? SuperReviveGem : ReviveGem);
    }

    /// <summary>
    /// The revive the help dialog offers is free, and so are a VIP's free revives; else the first
    /// revive of a run is paid with a video where videos are on, else with gems.
    /// </summary>
    public void Invoke_ResurrectYes()
    {
        if (GameUIController.m_pIns.IsTutorialRevive)
        {
            Invoke_ResurrectYesGoOn();
            return;
        }
        if (Singleton<VipRunningData>.Instance.CanRevive())
        {
            Singleton<VipRunningData>.Instance.FreeRevive();
            Invoke_ResurrectYesGoOn();
            return;
        }
        if (!SuperReviveFlag && Singleton<ADStrategy>.Instance.isVideoRevive())
        {
            ALBERIXManager.sharedInstance.DistributeIncentiveVideoAdv((int)IncentiveVideoAdvId.AdvBeginResurrect);
            return;
        }
        var cost = new[] { new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, SuperReviveFlag ? SuperReviveGem : ReviveGem) };
        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(cost)) return;
        GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(cost);
        Invoke_ResurrectYesGoOn();
    }

    public void Invoke_ResurrectYesGoOn()
    {
        hideResurrectTip();
        GameUIController.m_pIns.Revive();
    }

    /// <summary>
    /// Declines the revive: the results, or in PK the round's comparison.
    /// </summary>
    public void Invoke_ResurrectNoReturn()
    {
        hideResurrectTip();
        if (PKRunningLogic.m_pIns.BeInPKModel) ShowPKGameOver(PKEND_TYPE.PlayerDeath);
        else GameUIController.m_pIns.RealDeath();
    }

    private void hideResurrectTip()
    {
        ResurrectTip.SetActive(false);
        GameUIController.m_pIns.IsTutorialRevive = false;
    }

    public void PlayReviveAnim()
    {
        ReviveAnim.Play("Revive");
    }
    #endregion

    public void ShowDistanceTips(int _tipIndex)
    {
        DistanceTipTxt.SetText(RoleRunLogic.m_pIns.DistanceTips[_tipIndex] + "m");
        Invoke("hideDistanceTip", 2f);
    }

    private void hideDistanceTip()
    {
        DistanceTipTxt.SetText(string.Empty);
    }

    /// <summary>
    /// A PK round is over: its comparison panel shows.
    /// </summary>
    public void ShowPKGameOver(PKEND_TYPE _endType)
    {
        PKContrastPanelLogic.m_pIns.gameObject.SetActive(true);
        PKContrastPanelLogic.m_pIns.InitShow(_endType);
    }

    #region 解锁角色
    /// <summary>
    /// The lock button offers the first hero not yet owned, if any.
    /// </summary>
    public void RefreshLockBtn()
    {
        curUnlockRole = System.Array.Find(HeroType.All, h => GameRunningData.m_pIns.LoadedHeroInfoMap[h].RoleRunningInfoObj.HeroState < HERO_STATE.ACTIVE);
        if (curUnlockRole == 0) curUnlockRole = -1;
        LockBtn.SetActive(curUnlockRole != -1);
        LockRoleTxt.SetText(curUnlockRole == -1 ? string.Empty : RolePropertyManager.m_pIns.GetRoleName(curUnlockRole));
    }

    public int GetCurUnlockRole()
    {
        return curUnlockRole;
    }

    public bool IsXiaoMing()
    {
        return curUnlockRole == HeroType.XiaoMing;
    }
    #endregion
}
