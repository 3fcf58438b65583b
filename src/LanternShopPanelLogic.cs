/*
 * Runs the lantern exchange shop, with a clothes tab and a gift tab. Awake gives each suit and
 * gift entry this panel, the lantern logic and its index, and links the slide-in tween to a UI
 * refresh. Every time the panel is enabled it opens the clothes tab, refreshes the lantern count,
 * and hides the suits and one-time gifts already obtained. The success and failure tips are
 * registered lazily on first access and shared by Bind, ShowExPanel and Invoke_CloseExPanel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 灯笼商城的Logic
/// </summary>
public class LanternShopPanelLogic : BaseWin {
    public UILabel lanternNumText;
    //背景图和背景图的刷新Root
    [SerializeField]
    private GameObject refreshRoot;
    [SerializeField]
    private UISprite BG;

    //衣服控件
    public GameObject[] OptionItems;
    public UISprite[] OptionCards;
    public GameObject[] OptionNamesLabel;
    public GameObject[] OptionNamesPic;

    //衣服商品
    public SuitItemInLanternShop[] SuitItemInLanternShop;
    [SerializeField]
    private UIGrid clothesGrid;
    private ExchangeClothSuccessTip _exchangeClothSuccessTipObj;
    //新衣物消息tip
    public GameObject NewSuitIsMakeObj;
    /*礼包控件*/
    //礼包商品
    public GiftInLanternShop[] GiftItemInLanternShop;
    [SerializeField]
    private UIGrid giftGrid;
    private ExchangeAwardFailTip _exchangeFailTipObj;
    private ExchangeAwardSuccessTip _exchangeAwardSuccessTipObj;
    void Awake() {
        //衣服商品的初始化
        for (int i = 0; i < SuitItemInLanternShop.Length; i++) {
            // The index i links each suit entry to the entry at the same index in RoleClothesMap.
            SuitItemInLanternShop[i].InitSuitShow(this, Singleton<LanternLogic>.Instance, i);
        }

        //礼包商品的初始化
        for (int i = 0; i < GiftItemInLanternShop.Length; i++) {
            GiftItemInLanternShop[i].InitGiftShow(this, Singleton<LanternLogic>.Instance, i);
        }

        UIBackgroundFit.AdaptiveBG(BG);
		//背景图的刷新机制
        EventDelegate.Set(GetComponent<TweenPosition>().onFinished, () => {     
            PopPackageLogic.m_pIns.CallBack_RefreshUI(refreshRoot);
        });
    }

    /// <summary>
    /// 界面生成时执行
    /// </summary>
    void OnEnable() {
        // The clothes tab is shown first, then the counts and hidden states are rebuilt in this
        // order.
        Invoke_NewClothes(); //打开界面就打开衣服界面显示
        RefreshLanternNum(); //刷新灯笼数量显示
        ClothesExchangeStateInit();
        GiftsExchangeStateInit();
		if(!TutorialManager.m_pIns.m_Enable){
			Debug.Log ("不处于教学模式，可以插入广告!");
			Debug.Log ("正在尝试在灯笼商城界面插入广告!");
			ADStrategy.m_pIns.Invoke_ShowChaping (30, 5);
		}

    }

    /// <summary>
    /// 打开新衣服界面
    /// </summary>
    public void Invoke_NewClothes() {
        ShowOneOptionItem(LanTernOptionItems.NewClothes);
    }

    /// <summary>
    /// 打开春节礼包界面
    /// </summary>
    public void Invoke_SpringFestivalGift() {
        ShowOneOptionItem(LanTernOptionItems.SpringFestivalGift);
    }

    /// <summary>
    /// 打开某一项ItemBegin，配合上面两个方法使用
    /// </summary>
    public void ShowOneOptionItem(LanTernOptionItems option) {
        // Every tab is reset to the unselected look, then only the one at the option's integer
        // value is highlighted. The four arrays must be the same length and follow the enum order.
        for (int i = 0, max = OptionItems.Length; i < max; i++) {
            OptionItems[i].SetActive(false);
            OptionNamesPic[i].SetActive(true);
            OptionNamesLabel[i].SetActive(false);

            OptionCards[i].spriteName = "UI_Down";
            OptionCards[i].gameObject.GetComponent<NGUIButton>().normalSprite = "UI_Down";
        }
        int index = (int) option;
        OptionItems[index].SetActive(true);
        OptionNamesPic[index].SetActive(false);
        OptionNamesLabel[index].SetActive(true);

        OptionCards[index].spriteName = "UI_Up";
        OptionCards[index].gameObject.GetComponent<NGUIButton>().normalSprite = "UI_Up";

        // Each option object needs a UIScrollView, and its vertical scrollbar is reset so the list
        // opens at a fixed position.
        OptionItems[index].gameObject.GetComponent<UIScrollView>().verticalScrollBar.value = 0;
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    /// <summary>
    /// 点击Return按钮
    /// </summary>
    public void Invoke_Return() {
        UILogic.m_pIns.BringLastPanelIn();
    }

    /// <summary>
    /// 兑换衣服的成功提示tip
    /// </summary>
    private ExchangeClothSuccessTip exchangeClothSuccessTipObj {
        get {
            if (null == _exchangeClothSuccessTipObj) {
                _exchangeClothSuccessTipObj = PopPackageLogic.m_pIns.RegistTip<ExchangeClothSuccessTip>("GetClothesSuccessPopTip");
            }
            return _exchangeClothSuccessTipObj;
        }
    }

    /// <summary>
    /// Hides every suit the role has already unlocked. NewSuitIsMakeObj is shown only when all
    /// suits are hidden: with 3 of 3 unlocked it shows, with 2 of 3 it stays hidden. Suits are only
    /// deactivated here, never reactivated.
    /// </summary>
    public void ClothesExchangeStateInit() {
        int result = 0;
        for (int i = 0; i < SuitItemInLanternShop.Length; i++) {
            if (Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(Singleton<LanternLogic>.Instance.RoleClothesMap[i].RoleNum, Singleton<LanternLogic>.Instance.RoleClothesMap[i].SuitNum)) {
                SuitItemInLanternShop[i].gameObject.SetActive(false);
                result++;
            }
        }
        // Asks the grid to lay out again so hidden entries leave no gaps.
        clothesGrid.repositionNow = true;
        NewSuitIsMakeObj.SetActive(result == SuitItemInLanternShop.Length);
    }

    /// <summary>
    /// 失败
    /// </summary>
    private ExchangeAwardFailTip exchangeFailTipObj {
        get {
            if (null == _exchangeFailTipObj) {
                _exchangeFailTipObj = PopPackageLogic.m_pIns.RegistTip<ExchangeAwardFailTip>("ExchangeFailTip");
            }
            return _exchangeFailTipObj;
        }
    }

    /// <summary>
    /// 显示兑换界面
    /// </summary>
    public void ShowExPanel() {
        exchangeFailTipObj.ShowExPanel();
    }

    private ExchangeAwardSuccessTip exchangeAwardSuccessTipObj {
        get {
            if (null == _exchangeAwardSuccessTipObj) {
                // Init runs only once, when the tip is first registered.
                _exchangeAwardSuccessTipObj = PopPackageLogic.m_pIns.RegistTip<ExchangeAwardSuccessTip>("ExchangeAwardSuccessTip");
                _exchangeAwardSuccessTipObj.Init(this);
            }
            return _exchangeAwardSuccessTipObj;
        }
    }

    /// <summary>
    /// 绑定成功获取的奖励，以及成功提示
    /// </summary>
    public void Bind(IDictionary<ChipType, int> _awardMap) {
        exchangeAwardSuccessTipObj.Bind(_awardMap);
    }

    /// <summary>
    /// Closes all three tips; any tip not yet used is registered by its getter just so it can be
    /// closed.
    /// </summary>
    public void Invoke_CloseExPanel() {
        exchangeFailTipObj.Close();
        exchangeAwardSuccessTipObj.Close();
        exchangeClothSuccessTipObj.Close();
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    //礼包的商品初始化
    public void GiftsExchangeStateInit() {
        // A gift counts as taken when the stored value of "Gifts" plus its id is 1; for example,
        // id 2 reads key "Gifts2". The id is also the index into GiftItemInLanternShop.
        for (int i = 0; i < Singleton<LanternLogic>.Instance.ExOneTimesGift.Count; i++) {
            string str = "Gifts" + Singleton<LanternLogic>.Instance.ExOneTimesGift[i].ToString();
            if (LocalInfoLogic.m_pIns.GetInt(str, 0) == 1) {
                GiftItemInLanternShop[Singleton<LanternLogic>.Instance.ExOneTimesGift[i]].gameObject.SetActive(false);
            }
        }
        giftGrid.repositionNow = true;
    }


    //刷新灯笼数量显示
    public void RefreshLanternNum() {
        // The character panel's exchange count is refreshed together with this label.
        CharacterPanelLogic.m_pIns.RefeshExChangeNum();
        lanternNumText.SetText(GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount);
    }

    public void Invoke_GetLantern() {
        Singleton<WebView>.Instance.OpenUrl(RoleControl.m_pIns.LanternActivityUrl);
    }
}
