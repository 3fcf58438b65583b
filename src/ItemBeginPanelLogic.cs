/*
 * Runs the pre-run item panel: the shop for start-of-run items, the currency totals, and the
 * button that starts a run. Awake publishes the instance in m_pIns and adapts the backgrounds.
 * Each buy handler either checks and charges currency through couldBuyIBItem, or (for the video
 * variants) asks the ad manager to play a video and grants the item in the matching Success
 * handler. After a purchase the handler updates the matching SurplusNumber label and reports it to
 * CollectInfoManager. Invoke_StartGame hands control to the in-game UI, branching on whether PK
 * mode is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemBeginPanelLogic : BaseWin {
    public static ItemBeginPanelLogic m_pIns = null;
    
    [SerializeField]
    private GameObject goldObj, candyObj;
    [SerializeField]
    private UISprite BG;

    //抽屉数量
    public UILabel[] SurplusNumber;
    //商店
    public BeginItemInShop IBMoreHPInShop;
    public BeginItemInShop IBDashInShop;
    public BeginItemInShop IBPlaneInShop;
    
    //总计数
    public UILabel TotalCoinsTxt, TotalGemsTxt;
    
    [SerializeField] private GameObject magicBoxEffect;

    /// <summary>
    /// MagicBoxManager.m_pIns is dereferenced here, so that manager must already be initialised
    /// before this panel wakes.
    /// </summary>
    private void Awake() {
        m_pIns = this;
        MagicBoxManager.m_pIns.SetMagicBoxEffect(magicBoxEffect);
        UIBackgroundFit.AdaptiveBG(BG);
        UIBackgroundFit.AdaptiveCoinGem(goldObj);
        UIBackgroundFit.AdaptiveCoinGem(candyObj);
    }

    public void Invoke_StartGameAdv() {
        Invoke_StartGame();
    }

    /// <summary>
    /// 响应事件：开始游戏。
    /// </summary>
    public void Invoke_StartGame() {

        // The persistent lantern count is read as a number and cast to int, so the lantern logic
        // starts each run from the stored total.
        Singleton<LanternLogic>.Instance.curRuningLanternNums = (int) GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount;

        QinZiLogic.m_pIns.QinZiGameStart();
        // In PK mode the road distance, the road-number switching and the role's PK setup are
        // applied in that order, with PKGameStart last.
        if (PKRunningLogic.m_pIns.BeInPKModel) {
            PKRunningLogic.m_pIns.SetRoadDistance();
            PKRunningLogic.m_pIns.SetRoadNum2Change();
            RoleControl.m_pIns.PKGameSet();
            RoleControl.m_pIns.PKGameStart();
        } else {
            //先恢复，以防有的模式下没有数字的切换，PK时才有0，1，2
            PKRunningLogic.m_pIns.RestoreRoadNum2Change();
            // PKProgressbar may not exist, so its non-PK reset runs only when an instance is
            // present.
            if (PKProgressbar.m_pIns != null) {
                PKProgressbar.m_pIns.NonePKInit();
            }
        }
        SoundPlayerController.m_pIns.FadeSoundByType(""); //去掉全部循环背景
        CameraController.m_pIns.CharacterPanelRoleResetCamera();

        // The game UI start runs before the panel swap, and the main panel is brought in before
        // PAUSE_PANEL is pushed.
        GameUIController.m_pIns._invoke_StartGame();
        UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL); //进入游戏拖出UI界面
        UILogic.m_pIns.PushPanel(PANEL_NAME.PAUSE_PANEL);

        CharacterManager.m_pIns.HideAll();

        MainPanelLogic.m_pIns.InitShow();

        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    /// <summary>
    /// Index order is fixed: 0 is IBPlane, 1 is IBMoreHP, 2 is IBDash, and this differs from the
    /// order the shop fields are declared in. SurplusNumber must hold at least three labels.
    /// </summary>
    public void RefreshSurplusNumber() {
        this.SurplusNumber[0].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(GameLogicNew.ItemLogic.ItemType.IBPlane));
        this.SurplusNumber[1].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(GameLogicNew.ItemLogic.ItemType.IBMoreHP));
        this.SurplusNumber[2].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(GameLogicNew.ItemLogic.ItemType.IBDash));

    }

    //-------------------------------
    /// <summary>
    /// 响应事件：购买盔甲道具
    /// </summary>
    public void Invoke_BuyIBPlane() {
        // couldBuyIBItem has already deducted the price when it returns true, so this branch only
        // grants the item and refreshes label 0.
        if (couldBuyIBItem(GameLogicNew.ItemLogic.ItemType.IBPlane)) {
            ItemClassManager.m_pIns.GetItem(GameLogicNew.ItemLogic.ItemType.IBPlane);
            SurplusNumber[0].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(GameLogicNew.ItemLogic.ItemType.IBPlane));
            CollectInfoManager.instance.FinishBuyItem("IBPlane");
        } else { }
    }

    /// <summary>
    /// Only requests the video; the item is granted in Invoke_BuyIBPlaneVideoSuccess.
    /// </summary>
    public void Invoke_BuyIBPlaneVideo() {
        ALBERIXManager.sharedInstance.DistributeIncentiveVideoAdv(3);
    }

    /// <summary>
    /// Grants the item directly through GetItem, without couldBuyIBItem, so no currency is spent on
    /// this path.
    /// </summary>
    public void Invoke_BuyIBPlaneVideoSuccess() {
        ItemClassManager.m_pIns.GetItem(GameLogicNew.ItemLogic.ItemType.IBPlane);
        SurplusNumber[0].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(GameLogicNew.ItemLogic.ItemType.IBPlane));
        CollectInfoManager.instance.FinishBuyItem("IBPlane");
    }

    //-------------------------------
    /// <summary>
    /// 响应事件：购买回血道具
    /// </summary>
    public void Invoke_BuyIBMoreHP() {
        // Same flow as the IBPlane purchase, using label 1.
        if (couldBuyIBItem(GameLogicNew.ItemLogic.ItemType.IBMoreHP)) {
            ItemClassManager.m_pIns.GetItem(GameLogicNew.ItemLogic.ItemType.IBMoreHP);
            SurplusNumber[1].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(GameLogicNew.ItemLogic.ItemType.IBMoreHP));
            CollectInfoManager.instance.FinishBuyItem("IBMoreHP");
        } else { }
    }


    public void Invoke_BuyIBMoreHPVideo() {
        ALBERIXManager.sharedInstance.DistributeIncentiveVideoAdv(4);
    }

    /// <summary>
    /// Video reward path for IBMoreHP; no currency check or deduction.
    /// </summary>
    public void Invoke_BuyIBMoreHPVideoSuccess() {
        ItemClassManager.m_pIns.GetItem(GameLogicNew.ItemLogic.ItemType.IBMoreHP);
        SurplusNumber[1].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(GameLogicNew.ItemLogic.ItemType.IBMoreHP));
        CollectInfoManager.instance.FinishBuyItem("IBMoreHP");
    }

    //-------------------------------
    /// <summary>
    /// 响应事件：购买加速道具
    /// </summary>
    public void Invoke_BuyIBDash() {
        // Same flow as the IBPlane purchase, using label 2.
        if (couldBuyIBItem(GameLogicNew.ItemLogic.ItemType.IBDash)) {
            ItemClassManager.m_pIns.GetItem(GameLogicNew.ItemLogic.ItemType.IBDash);
            SurplusNumber[2].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(GameLogicNew.ItemLogic.ItemType.IBDash));
            CollectInfoManager.instance.FinishBuyItem("IBDash");
        } else { }
    }


    public void Invoke_BuyIBDashVideo() {
        ALBERIXManager.sharedInstance.DistributeIncentiveVideoAdv(5);
    }

    /// <summary>
    /// Video reward path for IBDash; no currency check or deduction.
    /// </summary>
    public void Invoke_BuyIBDashVideoSuccess() {
        ItemClassManager.m_pIns.GetItem(GameLogicNew.ItemLogic.ItemType.IBDash);
        SurplusNumber[2].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(GameLogicNew.ItemLogic.ItemType.IBDash));
        CollectInfoManager.instance.FinishBuyItem("IBDash");
    }

    //-------------------------------
    /// <summary>
    /// 响应事件：购买道具判断。
    /// </summary>
    /// <returns><c>true</c>, 可以购买, <c>false</c>, 不能购买.</returns>
    private bool couldBuyIBItem(int _itemType, int _itemNum = 1) {
        // The price for _itemNum units is fetched before the checks. The checks run in order: the
        // max-count limit, then funds, then deduction. A max-count refusal returns false silently,
        // while a funds refusal logs and plays the "Button" sound.
        var _currencyPair = ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(_itemType, _itemNum);
        // A player who already holds the item's MaxNum is not charged.
        if (ItemClassManager.m_pIns.ItemRunningObj.IsOverMax(_itemType, _itemNum)) {
            return false;
        }
        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(_currencyPair)) {
            MyDebug.LogError(string.Format("Currency Not Enough To Buy {0} Item(s)", _itemNum));
            SoundController.m_pIns.PlaySoundByName("Button", false);
            return false;
        }
        // Currency is taken here, before the caller grants the item, and "GetProp" plays only on
        // success.
        GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(_currencyPair);
        SoundController.m_pIns.PlaySoundByName("GetProp", false);
        return true;
    }

    /// <summary>
    /// Each of the three shop entries reloads its price, name and surplus count, then the magic box
    /// settings are shown.
    /// </summary>
    public void InitShow(){
        IBMoreHPInShop.Init ();
        IBDashInShop.Init ();
        IBPlaneInShop.Init ();
		MagicBoxManager.m_pIns.ShowSetting ();
    }

    /// <summary>
    /// Shows the current gold and gem values, then subscribes to their change events so the labels
    /// follow later changes. Each call adds another pair of handlers, and none are removed here.
    /// </summary>
    public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap) {
        TotalCoinsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
        TotalGemsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
        _currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += (int _currencyValue) => {
            TotalCoinsTxt.SetText(_currencyValue);
        };
        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += (int _currencyValue) => {
            TotalGemsTxt.SetText(_currencyValue);
        };
    }

    /// <summary>
    /// 响应事件：前往加硬币界面。
    /// </summary>
    public void Invoke_AddCoin() {
        // The powerups panel is brought in and ITEMBEGIN_PANEL is pushed before it is initialised
        // and narrowed to the Gold option.
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.ITEMBEGIN_PANEL);
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Gold);
    }
    /// <summary>
    /// 响应事件：前往加糖果界面。
    /// </summary>
    public void Invoke_AddCandy() {
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.ITEMBEGIN_PANEL);
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Candy);
    }

    /// <summary>
    /// Refreshes the counts every time the panel is shown, so items gained elsewhere appear.
    /// </summary>
    void OnEnable() {
        RefreshSurplusNumber();
    }

    public void Invoke_BringLastPanelIn() {
        UILogic.m_pIns.BringLastPanelIn();
    }

    public void Invoke_PrewarAnswer() {
        MagicBoxManager.m_pIns.Invoke_RandomMB();
    }
}
