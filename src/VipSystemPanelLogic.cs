/*
 * Shows the player's VIP tier and its purchase button. OnEnable calls OnEnter, which reads the
 * level from VipRunningData and sets the logo sprite, the daily item labels, the tip object, the
 * effect object and the button text. The buy methods start a PayManager purchase whose product
 * depends on the current level and do nothing at max level. Invoke_Open pushes the current panel
 * before bringing this one in, so Invoke_CloseVipinfoPanel can return to it.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogicNew_UserData;
using GameLogicNew.ItemLogic;
/// <summary>
/// Vip信息界面控制
/// </summary>
public class VipSystemPanelLogic : BaseWin {
    public static VipSystemPanelLogic m_pIns = null;

    public UISprite ViplevelLogoSprite; //Vip等级的贴标签

    public UILabel[] VipEverydayGetNums;//Vip每日赠送道具
    public GameObject[] VIpEffect_Objs;

    public UILabel BtnDec_Text;
    public UILabel BtnText;
    public UISprite BtnBg;

    public bool m_bIsVipInfoPanel;//判断是否要再面板中购买Vip

    public GameObject GoldVipTipObj;
    public GameObject NomalTipObj;
    private IDictionary<int, string> ViplevelTagMap;
    public VipSystemPanelLogic() {
        // Levels 0 and 1 share the gold icon, so a player without VIP sees the tier they would
        // buy.
        ViplevelTagMap = new Dictionary<int, string>() {
            { 0,"Icon_Gold Vip"},
            { 1,"Icon_Gold Vip"},   
            { 2,"Icon_Platinum Vip"},
            { 3,"Icon_Diamonds Vip"}
        };
    }
    void Awake() {

        // The most recently awakened panel becomes the shared instance.
        m_pIns = this;
    }

    // Use this for initialization
    void Start() {
    }

    public void OnEnter() {

        GoldVipTipObj.SetActive(false);
        NomalTipObj.SetActive(false);

        int curVipLevel = Singleton<VipRunningData>.Instance.CurVipLevel;
        // The indexer throws for any level outside 0 to 3.
        ViplevelLogoSprite.spriteName = ViplevelTagMap[curVipLevel];

        for (int i = 0; i < VipEverydayGetNums.Length; i++) {
            // Each tier gives as many of each award item as its level number, so the label shows
            // the level.
            VipEverydayGetNums[i].SetText(curVipLevel);
        }
        if (curVipLevel == 0) {
            for (int i = 0; i < VipEverydayGetNums.Length; i++) {
                // At level 0 the labels preview tier 1's amount, 1, next to the gold tip.
                VipEverydayGetNums[i].SetText(curVipLevel + 1);
            }
            GoldVipTipObj.SetActive(true);
        }
        else {
            NomalTipObj.SetActive(true);
        }
        for (int i = 0; i < VIpEffect_Objs.Length; i++) {
            VIpEffect_Objs[i].SetActive(false);
        }
        // VIpEffect_Objs needs at least curVipLevel + 1 entries; only that one effect stays
        // active.
        VIpEffect_Objs[curVipLevel].SetActive(true);
        InitBtnAndTip(curVipLevel);
    }

    void OnEnable() {
        OnEnter();
        m_bIsVipInfoPanel = true;
    }

    void OnDisable() {
        m_bIsVipInfoPanel = false;
    }

    private void InitBtnAndTip(int _vipLevel) {

        if (_vipLevel == 0) {
            BtnDec_Text.SetText("仅需6元即可获得 黄金VIP");
            BtnText.SetText("购 买");
        }
        else if (_vipLevel == 1) {
            BtnDec_Text.SetText("仅需6元升级 白金VIP");
            BtnText.SetText("购 买");
        }
        else if (_vipLevel == 2) {
            BtnDec_Text.SetText("仅需6元升级 钻石VIP");
            BtnText.SetText("购 买");
        }
        else {
            // Level 3 and above hides the description and button background and shows the top-tier
            // label.
            BtnDec_Text.gameObject.SetActive(false);
            BtnBg.enabled = false;
            BtnText.SetText("顶 级");
        }

    }


    public void Invoke_Buy() {

        // At max level the tap returns silently, with no button sound.
        if (Singleton<VipRunningData>.Instance.IsMaxVipLevel) {
            return;
        }

        BuyVip();
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    public void Invoke_InVipInfoPannelBuy() {
        if (Singleton<VipRunningData>.Instance.IsMaxVipLevel) {
            return;
        }
        // Sets the flag before starting the purchase, unlike Invoke_Buy.
        m_bIsVipInfoPanel = true;
        BuyVip();
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    /// <summary>
    /// Opens the panel over the one shown, which Invoke_CloseVipinfoPanel brings back.
    /// </summary>
    public void Invoke_Open() {
        // Pushing before BringIn stores the panel being left, which BringLastPanelIn later
        // restores.
        UILogic.m_pIns.PushPanel(UILogic.m_pIns.CurPanelName);
        UILogic.m_pIns.BringIn(PANEL_NAME.VIPSYSTEM_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    public void Invoke_CloseVipinfoPanel() {
        UILogic.m_pIns.BringLastPanelIn();
        m_bIsVipInfoPanel = false;
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    #region 购买逻辑

    private void BuyVip() {
        int curLevel = Singleton<VipRunningData>.Instance.CurVipLevel;
        // Level 0 buys Item31, 1 buys Item32 and 2 buys Item33; the level itself changes
        // elsewhere.
        switch (curLevel) {
            case 0:
                PayManager.m_pIns.callPluginPurchase(PayType.Item31);
                break;
            case 1:
                PayManager.m_pIns.callPluginPurchase(PayType.Item32);
                break;
            case 2:
                PayManager.m_pIns.callPluginPurchase(PayType.Item33);
                break;
            default:
                Debug.LogError("vip Upgrade Error!!!");
                break;
        }
    }

    #endregion
}
