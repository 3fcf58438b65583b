/*
 * Drives the purchase flow for new roles and suits from the character screens. The Show*Pop
 * methods record the target role, suit and SuitInfo in fields and open lazily registered tips.
 * GetCurrencyNotEnoughtStr then prices a shortfall, choosing a pay tier and whether coins must
 * first be exchanged from gems, and stores those choices for the Invoke_* button handlers. The
 * handlers spend currency directly when enough is held; otherwise they start an exchange or a
 * plugin purchase and set public flags such as Buy2ExchangeRole and BuySuitIAP describing which
 * purchase is under way. m_pInstance points to the last instance whose Awake ran.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SuitCharacterPanel : MonoBehaviour
{
    public static SuitCharacterPanel m_pInstance = null;

    #region unlockNewRoleTip
    private UnlockNewRoleTip _unlockNewRoleTip;
    /// <summary>
    /// Registered through PopPackageLogic and initialised with this panel on first access only;
    /// later accesses reuse it.
    /// </summary>
    public UnlockNewRoleTip unlockNewRoleTip
    {
        get
        {
            if (null == _unlockNewRoleTip)
            {
                _unlockNewRoleTip = PopPackageLogic.m_pIns.RegistTip<UnlockNewRoleTip>("UnlockNewRoleTip");
                _unlockNewRoleTip.Init(this);
            }
            return _unlockNewRoleTip;
        }
    }
    #endregion

    void Awake()
    {
        m_pInstance = this;
    }

    public void SwitchRole(int _roleType)
    {
        role = _roleType;
    }

    [HideInInspector] public CurrencyTypeValuePair[] buyTwoCurrency = null;
    private SuitInfo sInfo;

    /// <summary>
    /// One pay tier: the money charged, the candy amount granted, and the PayType passed to the
    /// purchase plugin.
    /// </summary>
    public struct SuitPayStru
    {
        public int NeedMoney;
        public int CouldGetCandy;
        public PayType ThePayType;
        public int PayTypeNum; //store the number that pluginproxy's callPluginPurchase(num) want
        public SuitPayStru(int _needMoney, int _couldGetCandy, PayType _payType, int _payTypeNum)
        {
            NeedMoney = _needMoney;
            CouldGetCandy = _couldGetCandy;
            ThePayType = _payType;
            PayTypeNum = _payTypeNum;
        }
    }

    /// <summary>
    /// Up to 20 gives tier 1, 21 to 100 tier 2, 101 to 150 tier 3, and anything above that tier 4.
    /// For example, 120 gives tier 3, which is 20 money for 150 candy via Item11; zero or negative
    /// values land in tier 1. A missing key returns an empty SuitPayStru.
    /// </summary>
    public SuitPayStru GetSuitPay(int curNeedGem)
    {
        if (curNeedGem <= 20)
        {
            return ExMethod.GetValueByKey<int, SuitPayStru>(SuitPayMap, 1, new SuitPayStru());
        }
        else if (curNeedGem > 20 && curNeedGem <= 100)
        {
            return ExMethod.GetValueByKey<int, SuitPayStru>(SuitPayMap, 2, new SuitPayStru());
        }
        else if (curNeedGem > 100 && curNeedGem <= 150)
        {
            return ExMethod.GetValueByKey<int, SuitPayStru>(SuitPayMap, 3, new SuitPayStru());
        }
        return ExMethod.GetValueByKey<int, SuitPayStru>(SuitPayMap, 4, new SuitPayStru());
    }


    /// <summary>
    /// Tier keys 1 to 4 match the ranges in GetSuitPay and, in the same order, ExchangeIndex 0 to 3
    /// in Invoke_BuyNewRoleNotEnough.
    /// </summary>
    private static readonly IDictionary<int, SuitPayStru> SuitPayMap = new Dictionary<int, SuitPayStru>()
    {
        //需要花费的钱数 获得棒棒糖数 购买类型
        {1, new SuitPayStru(5,20,PayType.Item9,9)},
        {2, new SuitPayStru(15,100,PayType.Item10,10)},
        {3, new SuitPayStru(20,150,PayType.Item11,11)},
        {4, new SuitPayStru(30,250,PayType.Item23,17)}
    };


    /// <summary>
    /// Uses the role's suit 2 config entry as the item shown and keeps it in sInfo; the dictionary
    /// indexer throws if role_2 is not configured.
    /// </summary>
    public void ShowUnlockNewRolePop(int _role)
    {
        role = _role;

        SuitInfo inFo = Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[_role + "_2"];

        sInfo = inFo;

        unlockNewRoleTip.ShowUnlockNewRolePop(_role, RoleNameMap[_role], inFo);
    }
    public bool Buy2ExchangeRole{set;get;}


    #region 棒棒糖不足弹窗
    #region extra

    #region RoleNameMap
    public IDictionary<int, string> RoleNameMap = new Dictionary<int, string>()
    {
        {1,"大头儿子"},
        {2,"小头爸爸"},
        {3,"围裙妈妈"},
        {4,"棉花糖"},
        {5,"小明"},
        {6,"美仙老师"},
        {7,"铁面侠"},
        {8,"熊猫嘟嘟"}
    };
    #endregion

    /// <summary>
    /// 获取金币不够时的弹窗描述 
    /// </summary>
    /// <param name="_curType">当前类型是棒棒糖还是金币</param>
    /// <param name="_currency">需求的货币数，例如500金币或者54个棒棒糖</param>
    /// <returns></returns>
    public string GetCurrencyNotEnoughtStr(CURRENCY_TYPE _curType, int _currency, bool _isBuyRole)
    {
        // Besides building the text, this clears the buying flag and stores needExchange, the
        // enough flags, the needed coins and the chosen PayType, kept separately for the role path
        // and the second-suit path. The Invoke_* handlers rely on these being set by this call
        // first.
        m_bIsBuying = false;
        int item = 0;
        int price = 0; 
        string contentStr = string.Empty;
        if (CURRENCY_TYPE.COIN == _curType)
        {
            //当前为金币类型
            needExchange = true;
            if (_isBuyRole)
            {
                curNeedCoin4Role = _currency;
            }
            else
            {
                curNeedCoin4Two = _currency;
            }
            // 需要兑换的棒棒糖根据所需的金币
            int needGem = PopPackageLogic.m_pIns.GetNeedGems(_currency);

            // 可兑换的金币根据需要兑换的棒棒糖
            int coins = PopPackageLogic.m_pIns.GetExchangeCoins(_currency);

            //不够兑换的棒棒糖
            int curNeedGem = (int)((Int)needGem - GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
            if (curNeedGem <= 0)
            {
                //足够兑换
                if (_isBuyRole) { enoughToEx = true; } else { enoughExchangTwo = true; }
                contentStr = "金币不足，使用" + needGem + "棒棒糖兑换" + coins + "金币";
            }
            else
            {
                //不足兑换,购买
                if (_isBuyRole) { enoughToEx = false; curBuyIndex2Role = GetSuitPay(curNeedGem).ThePayType; }
                else { enoughExchangTwo = false; curBuyIndex2Two = GetSuitPay(curNeedGem).ThePayType; }

                // The tier is chosen by the gem shortfall, not the whole need: with 150 gems
                // needed and 40 held, the shortfall of 110 selects tier 3.
                int money = GetSuitPay(curNeedGem).NeedMoney;
                int getCoins = GetSuitPay(curNeedGem).CouldGetCandy;
                contentStr = ("金币不足，花费" + money + "元" + "购买" + getCoins
                             + "棒棒糖，并兑换" + coins + "金币");
            }
        }
        else
        {
            //棒棒糖类型
            needExchange = false;
            // For gems the tier is chosen by the full amount passed in rather than by a shortfall.
            item = GetSuitPay(_currency).NeedMoney;
            price = GetSuitPay(_currency).CouldGetCandy;
            if (_isBuyRole) { curBuyIndex2Role = GetSuitPay(_currency).ThePayType; } else { curBuyIndex2Two = GetSuitPay(_currency).ThePayType; }
            contentStr = "棒棒糖不足，花费" + item + "元" + "购买" + price + "个棒棒糖？";
        }

        return contentStr;
    }
    #endregion

    /// <summary>
    /// Cast straight to PayType in Invoke_BuyNewSuitBtn.
    /// </summary>
    public int curBuyIndex2Suit;
    private PayType curBuyIndex2Two = PayType.Item9;
    private PayType curBuyIndex2Role = PayType.Item9;
    public int curNeedCoin4Two = 0;
    public bool m_bIsBuying = false;

    public bool PurchaseBothRoleAndCloth;//是否存在这种可能。如果用户正在购买二级服装并购买了套餐或者棒棒糖，在系统提示的时候发现棒棒糖不够而购买棒棒糖
    //所以当下一个系统层级提示的时候，如果发现此字段已经被设置，则直接通过，跳过当前UI的提示。给出一点时间间隔由于系统反馈信息慢，确保能获得有可能购买成功的消息
    private bool enoughExchangTwo = false;
    private int curNeedCoin4Role = 0;
    private bool needExchange = false;
    /// <summary>
    /// 最关键的UI操作函数
    /// </summary>
    public void Invoke_CandyNotEnoughBuyBtn()
    {
        // Exchange runs first, then currency is re-checked. needExchange and enoughExchangTwo are
        // cleared before exchanging, so neither this click nor a re-entry exchanges twice.
        PurchaseBothRoleAndCloth = true;
        Buy2ExchangeRole = false;
        m_bIsBuying = false;
        //兑换金币
        if (needExchange == true)
        {
            needExchange = false;
            enoughExchangTwo = false;
            PowerupsPanelLogic.m_pIns.GemExchangeCoin4SuitAbout(getNeedGemIAP(curNeedCoin4Two));
        }

        //利用金币兑换棒棒糖足够了  进入
        if(ExMethod.IsCurrencyEnoughForDT(GameRunningData.m_pIns.CurrencyInfoMap, buyTwoCurrency))
        {
            Invoke_CandyEnoughBuyBtn();

            return;
        }
        else
        {
                    m_bIsBuying = true;
                    // When the previewed role is not XiaoMing, the second-suit PayType is bought
                    // directly. For XiaoMing, the exchange index is set from the needed coins, and
                    // then either the purchase runs with Buy2ExchangeRole set or the exchange is
                    // made here.
                    if (CharacterPanelLogic.m_pIns.PreSeeRoleType != GameLogicNew.RoleLogicNew.HeroType.XiaoMing)
                    {
                        PayManager.m_pIns.callPluginPurchase(curBuyIndex2Two);
                    }
                    else
                    {
                        PopPackageLogic.m_pIns.ExchangeIndex = getNeedGemIAP(curNeedCoin4Two);
                        if (!enoughExchangTwo)
                        {
                            Buy2ExchangeRole = true;
                            PayManager.m_pIns.callPluginPurchase(curBuyIndex2Two);
                        }
                        else
                        {
                            enoughExchangTwo = false;
                            PopPackageLogic.m_pIns.Invoke_GemExCoin4Suit();
                            // Re-enters once to re-check currency after the exchange just made.
                            Invoke_CandyNotEnoughBuyBtn();
                        }
                    }
                    SoundController.m_pIns.PlaySoundByName("Button", false);
                }
    }
    /// <summary>
    /// Maps needed coins to an exchange index: up to 10000 gives 0, up to 25000 gives 1, up to
    /// 55000 gives 2, and more gives 3; for example, 30000 gives 2. The -1 start value is always
    /// overwritten.
    /// </summary>
    private int getNeedGemIAP(int _needCoins)
    {
        int curGemIAP = -1;
        if (_needCoins <= 10000)
        {
            curGemIAP = 0;
        }
        else if (_needCoins > 10000 && _needCoins <= 25000)
        {
            curGemIAP = 1;
        }
        else if (_needCoins > 25000 && _needCoins <= 55000)
        {
            curGemIAP = 2;
        }
        else
        {
            curGemIAP = 3;
        }

        return curGemIAP;
    }
    public void Invoke_CandyEnoughBuyBtn()
    {
        PurchaseBothRoleAndCloth = true;

        Buy2ExchangeRole = false;
        Debug.Log("Invoke_CandyEnoughBuyBtn");
        // Spends buyTwoCurrency, which must be set before this runs, then activates the hero
        // stored in role.
        ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, buyTwoCurrency);
        GameRunningData.m_pIns.LoadedHeroInfoMap[role].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
        GameRunningData.m_pIns.ActiveHero(role);
        PopPackageLogic.m_pIns.HandRoleSucesss(role);

        //任务进度抛出  _____角色购买数便来
        CollectInfoManager.instance.UnlockRole(role);

        // A preview index of 1 is raised to 2, so buying here unlocks at least suit 2; suit 2 then
        // goes to Invoke_ChangeSuitBtn and any higher suit to Invoke_ChangeSuitBtnTwo.
        int preview = Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(role);
        if (preview == 1)
        {
            preview = 2;
        }
        Singleton<ChangeSuitManager>.Instance.UnlockRoleOneSuit(role, preview);
        // Applies the unlocked suit to the model currently shown and refreshes its render after
        // the unlock is recorded.
        RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>().ChangeSuit(preview);
        RoleRunLogic.m_pIns.ModelLogicObj.SetHeroRender();
        if (preview == 2)
        {
            SuitPreviewLogic.m_pIns.Invoke_ChangeSuitBtn();
        }
        else
        {
            SuitPreviewLogic.m_pIns.Invoke_ChangeSuitBtnTwo();
        }
    }
    #endregion


    #region CharacterWindows-->PurchaseToConvern without UnityGamebox details

    public void Invoke_BuyNewRoleEnough()
    {
        PurchaseBothRoleAndCloth = false;

                Buy2ExchangeRole = false;

                // Costs come from ComputeUnlockNeed for the stored role and are spent with no
                // balance check here; Invoke_BuyNewRoleNotEnough calls this right after a gem
                // exchange.
                CurrencyTypeValuePair[] m_pCurrencyTypeValue = GameRunningData.m_pIns.ComputeUnlockNeed(role);
                ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, m_pCurrencyTypeValue);

                GameRunningData.m_pIns.LoadedHeroInfoMap[role].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);


                // The role becomes the active hero only when the character panel is open;
                // elsewhere it is only set active in its running info.
                if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
                {
                    GameRunningData.m_pIns.ActiveHero(role);
                }
                PopPackageLogic.m_pIns.HandRoleSucesss(role);

                //任务进度抛出  _____角色购买数便来
                CollectInfoManager.instance.UnlockRole(role);
    }

    public void Invoke_BuyNewRoleNotEnough()
    {
        PurchaseBothRoleAndCloth = false;

                Buy2ExchangeRole = true;

                UnLockCharacterWin.m_pInstance.curBuyRoleIndex = role;
                // Three routes: a gem shortfall leads to a direct plugin purchase; enough gems to
                // exchange lead to the exchange and then the enough path; otherwise the PayType
                // becomes an ExchangeIndex and is handed to PopPackageLogic with curBuyIndex.
                if (needExchange == false)
                {
                    PayManager.m_pIns.callPluginPurchase(curBuyIndex2Role);
                    return;
                }
                else
                {
                    if (enoughToEx == true)
                    {
                        PopPackageLogic.m_pIns.ExchangeIndex = getNeedGemIAP(curNeedCoin4Role);
                        PopPackageLogic.m_pIns.Invoke_GemExCoin4Suit();
                        Invoke_BuyNewRoleEnough();
                    }
                    else
                    {
                        // Item9, Item10, Item11 and Item23 map to 0 to 3, the same order as tiers
                        // 1 to 4 in SuitPayMap; any other PayType leaves ExchangeIndex unchanged.
                        if (curBuyIndex2Role == PayType.Item9)
                        {
                            PopPackageLogic.m_pIns.ExchangeIndex = 0;
                        }
                        else if (curBuyIndex2Role == PayType.Item10)
                        {
                            PopPackageLogic.m_pIns.ExchangeIndex = 1;
                        }
                        else if (curBuyIndex2Role == PayType.Item11)
                        {
                            PopPackageLogic.m_pIns.ExchangeIndex = 2;
                        }
                        else if (curBuyIndex2Role == PayType.Item23)
                        {
                            PopPackageLogic.m_pIns.ExchangeIndex = 3;
                        }

                        PopPackageLogic.m_pIns.curBuyIndex = curBuyIndex2Role;
                        PopPackageLogic.m_pIns.Invoke_GetMoreCoinCandyYES();
                    }
                }
    }
    #endregion


    #region BuyNewSuit
    private BuyNewSuitTip _buyNewSuitTipObj;
    public BuyNewSuitTip buyNewSuitTipObj
    {
        get
        {
            if (null == _buyNewSuitTipObj)
            {
                _buyNewSuitTipObj = PopPackageLogic.m_pIns.RegistTip<BuyNewSuitTip>("BuyNewSuitTip");
                _buyNewSuitTipObj.Init(this);
            }

            return _buyNewSuitTipObj;
        }
    }

    int role = 0;
    int suit = 0;

    public bool enoughToEx = false;

    /// <summary>
    /// Stores role, suit and the suit's SuitInfo for Invoke_BuyNewSuitBtn, then opens the tip with
    /// the suit icon, role name and current currency.
    /// </summary>
    public void ShowBuyNewSuitPop(int _role, int _suit)
    {
        role = _role;
        suit = _suit;

        SuitInfo inFo = Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[_role + "_" + _suit];
        sInfo = inFo;
        buyNewSuitTipObj.ShowBuyNewSuitPop(IconTool.GetSuitIconName(role + "_" + suit), RoleNameMap[_role], inFo, GameRunningData.m_pIns.CurrencyInfoMap);
    }
    #endregion

    public void Invoke_BuyNewSuitBtn()
    {
        // Reads sInfo from the last Show*Pop call, so one of them must run first.
        if (ExMethod.IsCurrencyEnoughNoPop(GameRunningData.m_pIns.CurrencyInfoMap, sInfo.CurrencyNeed))
        {
            PopPackageLogic.m_pIns.NeedExchangeCoin = false;

            ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, sInfo.CurrencyNeed);

            Singleton<ChangeSuitManager>.Instance.UnlockRoleOneSuit(role, suit);

            if (UILogic.m_pIns.CurPanelName != PANEL_NAME.RANKDETAIL_PANEL)
            {
                // The model is redressed only when the hero's state is not the default enum value;
                // outside the rank detail panel, the preview is updated either way.
                if(GameRunningData.m_pIns.LoadedHeroInfoMap[role].RoleRunningInfoObj.HeroState != default(HERO_STATE))
                {
                    RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>().ChangeSuit(suit);
                    RoleRunLogic.m_pIns.ModelLogicObj.SetHeroRender(); 
                }

                SuitPreviewLogic.m_pIns.UpdateSuitAboutShow(role, suit);
            }
        }
        else
        {
            // Marks that a suit purchase started this plugin purchase, which uses the pay index
            // held in curBuyIndex2Suit.
            BuySuitIAP = true;
            PayManager.m_pIns.callPluginPurchase((PayType)curBuyIndex2Suit);
        }
    }
    public bool BuySuitIAP;//是否存在 购买服装并且，没有贴图的情况而购买棒棒糖
    public void Invoke_CharacterPanelBuySuitBtn()
    {
        // Clears buyRoleIAP on the unlock window, then opens the pop for the suit currently
        // previewed for the previewed role.
        UnLockCharacterWin.m_pInstance.buyRoleIAP = false;
        int roleType = CharacterPanelLogic.m_pIns.PreSeeRoleType;
        ShowBuyNewSuitPop(roleType, Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(roleType));
    }
}
