/*
 * Runs the game's pop-up offer and notice panels. Each panel is a prefab loaded from Resources
 * under "Tip/" the first time its property is read, then cached. It is placed under a shared UI
 * root, and most panels also get a back-reference through Init(this). Show methods open a panel
 * and play a sound. Invoke_ methods close panels, run the one-shot callBack and pass purchases to
 * PayManager. Month-card state and play count are read from storage in Start, and they pick which
 * offer the finish and character screens pop, with packageIndex fixing later finish-screen picks
 * to the first random one. A date-change subscription grants the VIP daily award and reopens the
 * month-card daily reward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;
using P31RestKit;


/// <summary>
/// There is one scene instance, reached through m_pIns. Many other panels call back into it with
/// the Invoke_ handlers, and the Tip prefabs get it through Init.
/// </summary>
public class PopPackageLogic : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it stays null until this component has woken. If another instance wakes
    /// later, it overwrites this one.
    /// </summary>
    public static PopPackageLogic m_pIns = null;
    /// <summary>
    /// When false, UpgradePanelPopPackage and PowerupPanelPopPackage return early.
    /// </summary>
    public bool ShowPopPackage = true;
    /// <summary>
    /// Backing fields for the lazily created panels. Each stays null until its property is first
    /// read.
    /// </summary>
    FreePackageTip _freePackageTipObj;
    OverValuePackageTip _overValuePackageTipObj;
    SuperPackageTip _superPackageTipObj;
    public GameObject MonthPackage;
    MonthPackageTodayTip _monthPackageTodayTipObj;
    public GameObject FailureBuyPackage;
    public GameObject IconFaceMainPackage;
    PandaPackageTip _pandaPackageTipObj;
    /// <summary>
    /// Every panel made through RegistTip&lt;T&gt; is appended here. Panels made through LoadTip
    /// (VipTip, RequestCacheAnim) are not.
    /// </summary>
    public List<GameObject> AllPackageParObjLst;
    [HideInInspector]
    public GameObject SpecialOfferBtn, OverValueBtn;

    TweenScale monthTween;
    RedeemGiftTip _redeemGiftTipObj;
    public TweenScale FailureBuyTween;
    /// <summary>
    /// A value of 1 means the special offer was bought. While it is 0, the character screen can pop
    /// the special offer instead of other packages.
    /// </summary>
    public int haveBuySpecialOfferPackage;    //邻近用过特惠礼包
    /// <summary>
    /// Loaded from the "HaveBuyMonthPackage" key and set to 1 by GetMonthPackage. The 7-day reset
    /// in Invoke_CloseMonthPackageToday clears only the stored key, not this field.
    /// </summary>
    int haveBuyMonthPackage;                  //月卡开启状态
    /// <summary>
    /// Read once in Start. FinishPanelClickPackage switches on it, and characterPanelOtherPackage
    /// needs at least 3 or 5 before it offers paid packages.
    /// </summary>
    int timesPlayGame;                        //关卡到达次数
    public int haveGetTodayMonthPackage;      //每天月卡
    /// <summary>
    /// Counts the month-card daily rewards claimed. It starts at 1, rises by one per claim, and its
    /// stored copy resets to 1 once it passes 7.
    /// </summary>
    int GetMonthPackageallDays = 1;
    /// <summary>
    /// True while today's month-card panel is open. characterPanelOtherPackage keeps deferring
    /// itself while it is set.
    /// </summary>
    bool isShowMonthPackageToday;
    /// <summary>
    /// When set and the PK entrance panel is current, closing the iron-face package or the
    /// unlock-success panel shows PK progress once and clears the flag.
    /// </summary>
    public bool IsShowPKIF;
    public UISprite IconFaceRMBSpr;
    /// <summary>
    /// A one-shot action. Each close handler that runs it sets it back to null, so it fires at most
    /// once per assignment.
    /// </summary>
    public System.Action callBack = null;
    public GameObject SuccessBuyAllHeroPop;
    /// <summary>
    /// These four values are worked out in ConfigCurMonthPackage and passed to the month-card daily
    /// panel.
    /// </summary>
    int hadGetMonthPackageDays;
    int remainderDays;      //剩余天数
    int remainderCandys;    //剩余钻石数
    int remainderCoins;    //剩余金币数
    /// <summary>
    /// The number of days a month card lasts here. Remaining days are counted down from it.
    /// </summary>
    readonly int oneMonthDays = 7;    //一月天数
    /// <summary>
    /// Divides every threshold in finishPop. At 1 the bands are unchanged; at 2 the free-package
    /// band shrinks from 0.1 to 0.05 and the next one from 0.35 to 0.175.
    /// </summary>
    float tProba = 1;

    /// <summary>
    /// Both start true and nothing in this class changes them. In finishPop they gate the last two
    /// branches.
    /// </summary>
    bool showIron = true;
    bool showAllHero = true;

    /// <summary>
    /// Reads CharacterPanelLogic.m_pIns, so that component must have run its own Awake first.
    /// Otherwise this throws a NullReferenceException.
    /// </summary>
    void Awake()
    {
        m_pIns = this;
        SpecialOfferBtn = CharacterPanelLogic.m_pIns.SpecialOfferBtn;
        OverValueBtn = CharacterPanelLogic.m_pIns.OverValueBtn;
    }

    /// <summary>
    /// Holds 0 until finishPop makes its first random pick. Nothing in this class sets it back to
    /// 0, so the first pick repeats for the life of this instance.
    /// </summary>
    int packageIndex = 0;                   //0表示初始状态，随机出现金币包或super包
    //                                     //1表示随后会出现免费包
    //                                     //2表示随后会出现金币包
    //                                     //3表示随后会出现铁甲包
    //                                     //4表示随后会出现全解锁

    public FreePackageTip freePackageTipObj
    {
        get
        {
            // On first access the prefab is created through RegistTip and wired back with Init.
            // Later reads return the cache. Unity's overloaded == also treats a destroyed panel as
            // null, so a destroyed panel is recreated here.
            if (null == _freePackageTipObj)
            {
                _freePackageTipObj = RegistTip<FreePackageTip>("FreePackageTip");
                _freePackageTipObj.Init(this);
            }
            return _freePackageTipObj;
        }
    }

    public OverValuePackageTip overValuePackageTipObj
    {
        get
        {
            if (null == _overValuePackageTipObj)
            {
                _overValuePackageTipObj = RegistTip<OverValuePackageTip>("OverValuePackageTip");
                _overValuePackageTipObj.Init(this);
            }
            return _overValuePackageTipObj;
        }
    }

    public SuperPackageTip superPackageTipObj
    {
        get
        {
            if (null == _superPackageTipObj)
            {
                _superPackageTipObj = RegistTip<SuperPackageTip>("SuperPackageTip");
                _superPackageTipObj.Init(this);
            }
            return _superPackageTipObj;
        }
    }

    public MonthPackageTodayTip monthPackageTodayTipObj
    {
        get
        {
            if (null == _monthPackageTodayTipObj)
            {
                _monthPackageTodayTipObj = RegistTip<MonthPackageTodayTip>("MonthPackageTodayTip");
                _monthPackageTodayTipObj.Init(this);
                // Hidden straight after creation, unlike the others. Start creates this panel only
                // to pass it values through ConfigCurMonthPackage, and it should not pop up then.
                _monthPackageTodayTipObj.Show(false);
            }
            return _monthPackageTodayTipObj;
        }
    }

    public PandaPackageTip pandaPackageTipObj
    {
        get
        {
            if (null == _pandaPackageTipObj)
            {
                _pandaPackageTipObj = RegistTip<PandaPackageTip>("PandaPackageTip");
                _pandaPackageTipObj.Init(this);
            }
            return _pandaPackageTipObj;
        }
    }

    #region 通用方法

    /// <summary>
    /// Records a created panel in AllPackageParObjLst. Adding the same object twice stores it
    /// twice.
    /// </summary>
    public void RegistTip(GameObject _tipObj)
    {
        AllPackageParObjLst.Add(_tipObj);
    }

    /// <summary>
    /// Holds -1 until a success tip is shown. Invoke_CloseSuccessBuy runs callBack only when this
    /// is 3.
    /// </summary>
    int tIndex = -1;
    /// <summary>
    /// Stores the index before showing the tip, so the later close handler can tell which kind of
    /// reward was granted.
    /// </summary>
    public void ShowSuccessInVideoAdv(CURRENCY_TYPE _type, int _number, int _index)
    {
        tIndex = _index;
        successPayTipObj.ShowSuccessInVideoAdv(_type, _number, _index);
    }

    /// <summary>
    /// Loads "Tip/" plus the name as a component of type T, clones it, parents it under
    /// PopPackageRootTrans, resets its local transform and registers it. If the resource is
    /// missing, Resources.Load returns null and Instantiate throws an ArgumentException.
    /// </summary>
    public T RegistTip<T>(string _tipName) where T : MonoBehaviour
    {
        T t = (T)Object.Instantiate(Resources.Load<T>("Tip/" + _tipName));
        // Assigning transform.parent keeps the world position. That is why local position and
        // scale are reset right after, so the panel sits at the root's origin at unit scale.
        t.transform.parent = UILogic.m_pIns.PopPackageRootTrans;
        t.transform.localPosition = Vector3.zero;
        t.transform.localScale = Vector3.one;
        RegistTip(t.gameObject);
        return t;
    }

    /// <summary>
    /// Same steps as RegistTip&lt;T&gt;, but the panel is not added to AllPackageParObjLst.
    /// </summary>
    public T LoadTip<T>(string _tipName) where T : MonoBehaviour
    {
        T t = (T)Object.Instantiate(Resources.Load<T>("Tip/" + _tipName));
        t.transform.parent = UILogic.m_pIns.PopPackageRootTrans;
        t.transform.localPosition = Vector3.zero;
        t.transform.localScale = Vector3.one;
        return t;
    }

    public TweenScale MonthTween
    {
        get
        {
            if (null == monthTween)
            {
                // The tween lives on the DisMonthPackageTip prefab, so the first read of
                // MonthTween also creates that panel.
                monthTween = disMonthTipObj.GetMonthTween();
            }
            return monthTween;
        }
    }

    public RedeemGiftTip redeemGiftTipObj
    {
        get
        {
            if (null == _redeemGiftTipObj)
            {
                _redeemGiftTipObj = RegistTip<RedeemGiftTip>("RedeemGiftTip");
                _redeemGiftTipObj.Init(this);
            }
            return _redeemGiftTipObj;
        }
    }

    public int HaveBuyMonthPackage
    {
        get { return haveBuyMonthPackage; }
    }

    /// <summary>
    /// Turning the object off and on runs OnDisable and then OnEnable on it and its active
    /// children, which makes them redo their enable-time setup.
    /// </summary>
    public void CallBack_RefreshUI(GameObject _obj)
    {
        _obj.SetActive(false);
        _obj.SetActive(true);
    }

    #endregion

    void Start()
    {
        // Each key falls back to a default when it has never been written: 0 for the flags and
        // play count, and 1 for the day counter.
        haveBuySpecialOfferPackage = LocalInfoLogic.m_pIns.GetInt("HaveBuySpecialOfferPackage", 0);
        haveBuyMonthPackage = LocalInfoLogic.m_pIns.GetInt("HaveBuyMonthPackage", 0);
        timesPlayGame = LocalInfoLogic.m_pIns.GetInt("TimesOfPlayGame", 0);
        GetMonthPackageallDays = LocalInfoLogic.m_pIns.GetInt("GetMonthPackageallDay", 1);
        // Today's claim flag comes from GamePlayerPrefsData, not LocalInfoLogic.
        // Invoke_CloseMonthPackageToday writes it through SethaveGetTodayMonthPackageValue.
        haveGetTodayMonthPackage = GamePlayerPrefsData.Instance.HaveGetTodayMonthPackage;
        SpecialOfferBtnInit();
        // The more-games button is switched only on the PC_THREENET pay channel. On other channels
        // it keeps its scene state.
        if (ALBERIXManager.sharedInstance.payChannel == PAY_CHANNEL.PC_THREENET)
        {
            if (GameRunningData.m_pIns.m_bIsAloneEgame)
            {
                MoreGameBtnForEgame.SetActive(true);
            }
            else
            {
                MoreGameBtnForEgame.SetActive(false);
            }
        }
        // Runs after GetMonthPackageallDays is loaded, so the remaining-day figures use the stored
        // count.
        ConfigCurMonthPackage();
    }

    public void SpecialOfferBtnInit()
    {
        // A bought offer always hides the button. An unbought one shows it only when the countdown
        // has ended, and otherwise leaves the button as it was.
        if (haveBuySpecialOfferPackage == 1)
        {
            SpecialOfferBtn.SetActive(false);
        }
        else
        {
            if (TimeLimitActivityColdDown.instance.m_bIsCountDownOver)
            {
                SpecialOfferBtn.SetActive(true);
            }
        }
    }

    #region 显示礼包协议方法


    public void ShowFreePackage()
    {
        freePackageTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    /// <summary>
    /// The _isReviver argument is ignored, and the call always passes false.
    /// </summary>
    public void ShowSpecialOfferPackage(bool _isReviver = false)
    {
        PayManager.m_pIns.specialOfferPackageTipObj.ShowSpecialOfferPackage(false);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }


    public void ShowOverValuePackage()
    {
        // With the game-win flow enabled the offer panel is shown. Without it, the purchase starts
        // at once with no panel.
        if (GameUIController.m_pIns.enableGameWin)
        {
            overValuePackageTipObj.Show(true);
        }
        else
        {
            PayManager.m_pIns.Invoke_BuyOverValuePackage();
        }
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    public void ShowSuperPackage()
    {
        superPackageTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    public void ShowMonthPackage()
    {
    }

    void showMonthPackageNormal()
    {
        // The same split as ShowOverValuePackage. The tween is reset before playing, so every
        // opening replays the scale-in from the start.
        if (GameUIController.m_pIns.enableGameWin)
        {
            MonthPackage.SetActive(true);
            MonthTween.ResetToBeginning();
            MonthTween.PlayForward();
        }
        else
        {
            PayManager.m_pIns.Invoke_BuyMonthPackage();
        }
    }

    public void ShowAllHeroPackage()
    {
    }
    public void OpenAllHeroPackage()
    {

        // Does nothing, not even the sound, once every hero is unlocked.
        if (!(GameRunningData.m_pIns.IsAllHeroUnlcok()))
        {
            allHeroPackageTipObj.Show(true);
            SoundController.m_pIns.PlaySoundByName("LevelUp");
        }


    }

    public void ShowMonthPackageToday()
    {
        // Setting this flag makes characterPanelOtherPackage wait until the daily panel is closed.
        isShowMonthPackageToday = true;
        monthPackageTodayTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    public void ShowIconFaceMainPackage()
    {
    }

    public void ShowIconFacePackage()
    {
        // Pops only while the IronFaceMan hero's HeroState is 0. Any other state shows nothing.
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.IronFaceMan].RoleRunningInfoObj.HeroState == 0)
        {
            IconFaceMainPackage.SetActive(true);
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
    }

    public void ShowPandaPackage()
    {
    }

    public void ClosePandaPackage()
    {
        pandaPackageTipObj.Show(false);

    }

    #endregion

    #region 点击按钮领取礼包调用的方法

    public void GetFreePackage()
    {
        freePackageTipObj.GetFreePackage();
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    public void GetOverValuePackage()
    {
        // Calls ShowPackageGet(false) before showing. The close handler calls ShowPackageGet(true)
        // before hiding, so the flag is flipped both ways around each display.
        overValuePackageTipObj.ShowPackageGet(false);
        overValuePackageTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    public void GetAllHeroPackage()
    {
        // Shows the success pop, hides the offer and refreshes the shop list so the bought package
        // no longer reads as available.
        SuccessBuyAllHeroPop.SetActive(true);
        allHeroPackageTipObj.Show(false);
        PowerupsPanelLogic.m_pIns.RefreshShopPackage();
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    public void Invoke_CloseSuccessBuyAllHeroPop()
    {
        // Runs the pending callback before hiding the panels and refreshing the all-hero button.
        if (callBack != null)
        {
            callBack();
            callBack = null;
        }
        SuccessBuyAllHeroPop.SetActive(false);
        allHeroPackageTipObj.Show(false);
        CharacterPanelLogic.m_pIns.UpdateAllHeroBtn();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    public void Invoke_ClosePackageCallback()
    {
        if (callBack != null)
        {
            callBack();
            callBack = null;
        }
    }
    public void GetSuperPackage()
    {
        superPackageTipObj.ShowPackageGet(false);
        superPackageTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    /// <summary>
    /// Runs after the month card is bought. It hides both month panels, opens today's reward, and
    /// stores the bought flag so Invoke_BuyMonthPackageBtn refuses a second purchase.
    /// </summary>
    public void GetMonthPackage()
    {
        disMonthTipObj.Show(false);
        MonthPackage.SetActive(false);
        ShowMonthPackageToday();
        haveBuyMonthPackage = 1;
        LocalInfoLogic.m_pIns.SetInt("HaveBuyMonthPackage", haveBuyMonthPackage);
    }

    #endregion
    #region 按下"X"合上礼包时调用的方法

    public void Invoke_CloseFreePackage()
    {
        freePackageTipObj.ShowPackageGet(true);
        freePackageTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_CloseOverValuePackage()
    {
        overValuePackageTipObj.ShowPackageGet(true);
        overValuePackageTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_CloseSuperPackage()
    {
        superPackageTipObj.ShowPackageGet(true);
        superPackageTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_CloseMonthPackage()
    {
        MonthPackage.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_CloseMonthPackageToday()
    {
        // Grants the Item5 reward as the panel closes, so claiming happens on close rather than on
        // open.
        PayManager.m_pIns.AcceptPurchaseItem(PayType.Item5);
        monthPackageTodayTipObj.Show(false);
        isShowMonthPackageToday = false;
        haveGetTodayMonthPackage = 1;
        // Both the day counter and today's claim flag are persisted, so a restart neither repeats
        // today's reward nor loses the count.
        GetMonthPackageallDays++;
        LocalInfoLogic.m_pIns.SetInt("GetMonthPackageallDay", GetMonthPackageallDays);
        GamePlayerPrefsData.Instance.SethaveGetTodayMonthPackageValue(haveGetTodayMonthPackage);
        SoundController.m_pIns.PlaySoundByName("Button");

        // For example, closing on day 7 makes the counter 8. The stored bought flag, claim flag
        // and counter then go back to 0, 0 and 1, while the in-memory fields keep their values
        // until Start loads them again.
        if (GetMonthPackageallDays > 7)
        {
            LocalInfoLogic.m_pIns.SetInt("HaveBuyMonthPackage", 0);
            GamePlayerPrefsData.Instance.SethaveGetTodayMonthPackageValue(0);
            LocalInfoLogic.m_pIns.SetInt("GetMonthPackageallDay", 1);
        }
    }

    //购买完月卡后从关闭按钮连接到此方法
    public void ConfigCurMonthPackage()
    {
        // For example, on day 3 the remaining days are 7 − 3 = 4, giving 4 × 30000 = 120000 coins
        // and 4 × 100 = 400 gems. A counter of 8 would give −1 days and negative amounts.
        hadGetMonthPackageDays = GetMonthPackageallDays;
        remainderDays = oneMonthDays - hadGetMonthPackageDays;
        remainderCoins = remainderDays * 30000;
        remainderCandys = remainderDays * 100;
        monthPackageTodayTipObj.ConfigCurMonthPackage(hadGetMonthPackageDays, remainderDays, remainderCandys, remainderCoins);
    }

    public void Invoke_CloseIconFacePackage()
    {
        IconFaceMainPackage.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
        // The PK progress follow-up happens only if the flag was set and the player is still on
        // the PK entrance panel.
        if (IsShowPKIF && UILogic.m_pIns.CurPanelName == PANEL_NAME.PKENTERANCEPANEL)
        {
            IsShowPKIF = false;
            PKEntrancePanelLogic.m_pIns.ShowPKProgress();
        }
    }

    #endregion

    #region 角色面板弹出礼包相关

    public void CharacterPanelPopPackage()
    {
    }

    /// <summary>
    /// While today's month-card panel is open, it re-schedules itself by name every 2 seconds.
    /// Renaming the method breaks that Invoke string.
    /// </summary>
    void characterPanelOtherPackage()
    {
        if (isShowMonthPackageToday)
        {
            Invoke("characterPanelOtherPackage", 2);
        }
        else
        {
            if (!GameUIController.m_pIns.enable_IAP_tip)
            {
                return;
            }
            // One roll decides the whole table. Random.Range with floats can return both 0 and 1.
            float prob = UnityEngine.Random.Range(0f, 1f);
            if (ActivityLogic.m_pIns.IsSuperRoleActive())
            {
                // Super role active and offer unbought: a roll below 0.1 shows the special offer,
                // 0.1–0.3 calls ShowAllHeroPackage, and the other 70% shows nothing.
                if (haveBuySpecialOfferPackage == 0)
                {
                    if (prob < 0.1f)
                    {
                        PayManager.m_pIns.specialOfferPackageTipObj.ShowSpecialOfferPackage(false);
                    }
                    else if (prob < 0.3f)
                    {
                        ShowAllHeroPackage();
                    }
                }
                else if (timesPlayGame >= 3)
                {
                    if (prob < 0.1f)
                    {
                        ShowAllHeroPackage();
                    }
                    else if (prob < 0.2f)
                    {
                        ShowIconFaceMainPackage();
                    }
                    else if (prob < 0.3f)
                    {
                        ShowOverValuePackage();
                    }
                }
            }
            else
            {
                // Without the super role, an unbought offer has a 30% chance. Once it is bought,
                // over-value and iron face each take 15%, but only after 5 plays.
                if (haveBuySpecialOfferPackage == 0)
                {
                    if (prob < 0.3f)
                    {
                        PayManager.m_pIns.specialOfferPackageTipObj.ShowSpecialOfferPackage(false);
                    }
                }
                else if (timesPlayGame >= 5)
                {
                    if (prob < 0.15f)
                    {
                        ShowOverValuePackage();
                    }
                    else if (prob < 0.3f)
                    {
                        ShowIconFaceMainPackage();
                    }
                }
            }
        }
    }

    #endregion

    public void FinishPanelPopPackage()
    {
    }

    public void FinishPanelClickPackage()
    {
        // Plays 1 and 3 give the free package and play 2 the special offer. Zero plays and four or
        // more fall through to the random finishPop.
        switch (timesPlayGame)
        {
            case 1:
                ShowFreePackage();
                break;
            case 2:
                PayManager.m_pIns.specialOfferPackageTipObj.ShowSpecialOfferPackage(false);
                break;
            case 3:
                ShowFreePackage();
                break;
            default:
                finishPop();
                break;
        }
    }

    void finishPop()
    {
        // The roll happens only while packageIndex is 0. If no branch fires (for example both gate
        // flags off), it stays 0 and the next call rolls again.
        if (packageIndex == 0)
        {
            float prob = UnityEngine.Random.Range(0f, 1f);
            if (ActivityLogic.m_pIns.IsSuperRoleActive())
            {
                // With tProba at 1 and the super role active: below 0.1 free (1), below 0.35
                // over-value (2), below 0.6 iron face (3), else all-hero (4). For example, a roll
                // of 0.5 picks iron face and stores 3.
                if (prob < 0.1f / tProba)
                {
                    ShowFreePackage();
                    packageIndex = 1;
                }
                else if (prob < 0.35f / tProba)
                {
                    ShowOverValuePackage();
                    packageIndex = 2;
                }
                else if (showIron && prob < 0.6f / tProba)
                {
                    ShowIconFaceMainPackage();
                    packageIndex = 3;
                }
                else if (showAllHero)
                {
                    ShowAllHeroPackage();
                    packageIndex = 4;
                }
            }
            else
            {
                // Without the super role, a roll below 0.1 gives free and below 0.7 gives iron
                // face. The rest shows the over-value package under the showAllHero gate, stored
                // as 2.
                if (prob < 0.1f / tProba)
                {
                    ShowFreePackage();
                    packageIndex = 1;
                }
                else if (showIron && prob < 0.7f / tProba)
                {
                    ShowIconFaceMainPackage();
                    packageIndex = 3;
                }
                else if (showAllHero)
                {
                    ShowOverValuePackage();
                    packageIndex = 2;
                }
            }
        }
        else
        {
            // Replays the panel that matches the stored pick, with no new roll.
            switch (packageIndex)
            {
                case 1:
                    ShowFreePackage();
                    break;
                case 2:
                    ShowOverValuePackage();
                    break;
                case 3:
                    ShowIconFaceMainPackage();
                    break;
                case 4:
                    ShowAllHeroPackage();
                    break;
            }
        }
    }

    public void UpgradePanelPopPackage()
    {
        // Returns when the game-win flow is off, a tutorial is running, pop packages are switched
        // off, or in-app purchase tips are disabled.
        if (!GameUIController.m_pIns.enableGameWin)
        {
            return;
        }
        if (TutorialManager.m_pIns.m_Enable || !ShowPopPackage || !GameUIController.m_pIns.enable_IAP_tip)
        {
            return;
        }
    }

    public void PowerupPanelPopPackage()
    {
        // The same four guards as UpgradePanelPopPackage.
        if (!GameUIController.m_pIns.enableGameWin)
        {
            return;
        }
        if (TutorialManager.m_pIns.m_Enable || !ShowPopPackage || !GameUIController.m_pIns.enable_IAP_tip)
        {
            return;
        }
    }

    public void ItemBeginPanelPopPackage()
    {

    }

    public void InitPanelPopPackage()
    {
    }

    #region 判断概率
    /// <summary>
    /// Returns true with the given chance. A probability of 0 never passes, because the roll is
    /// never below 0, and any value above 1 always passes.
    /// </summary>
    bool GetResultByProbability(float probability)
    {
        return UnityEngine.Random.Range(0f, 1f) < probability;
    }

    #endregion

    #region 最高级提示
    MaxLevelTip _maxLvTipObj;

    MaxLevelTip maxLvTipObj
    {
        get
        {
            if (null == _maxLvTipObj)
            {
                // Created without Init, unlike most panels, so this tip gets no back-reference to
                // this component.
                _maxLvTipObj = RegistTip<MaxLevelTip>("MaxLevelTip");
            }
            return _maxLvTipObj;
        }
    }

    public void ShowMaxLevel()
    {
        // Passes CurHeroType minus one next to a name looked up with the unadjusted CurHeroType.
        maxLvTipObj.ShowMaxLevel(GameRunningData.m_pIns.CurHeroType - 1, RolePropertyManager.m_pIns.GetRoleName(GameRunningData.m_pIns.CurHeroType));
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    public void Invoke_CloseMaxLevel()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        // Replays the role model's special effect only when the character panel is current.
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
        {
            RoleModel.m_pIns.ShowSpecialEffect();
        }
    }

    #endregion

    #region 购物成功提示
    SuccessPayTip _successPayTipObj;

    public SuccessPayTip successPayTipObj
    {
        get
        {
            if (null == _successPayTipObj)
            {
                _successPayTipObj = RegistTip<SuccessPayTip>("SuccessPayTip");
                _successPayTipObj.Init(this);
            }
            return _successPayTipObj;
        }
    }

    /// <summary>
    /// The index is kept in tIndex so the close handler can run callBack only for a role purchase.
    /// </summary>
    public void ShowSuccessBuy(CURRENCY_TYPE _type, int _number, int _index)
    {
        //type为属性类型，number为数量，index为0:金币; 1:钻石; 2:免广告; 3: 角色; 4..:道具
        tIndex = _index;
        successPayTipObj.ShowSuccessBuy(_type, _number, _index);
    }

    public void Invoke_CloseSuccessBuy()
    {
        // This block runs only when the purchase was made to exchange for a role. XiaoMing being
        // viewed on the character, main or rank-detail panel leads to a gem-for-coin exchange,
        // while any other role is bought directly.
        if (SuitCharacterPanel.m_pInstance.Buy2ExchangeRole)
        {
            if ((UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL && CharacterPanelLogic.m_pIns.PreSeeRoleType == HeroType.XiaoMing) ||
                (UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL && MainPanelLogic.m_pIns.IsXiaoMing()) ||
                (UILogic.m_pIns.CurPanelName == PANEL_NAME.RANKDETAIL_PANEL && RankDetailPanel.m_pIns.IsXiaoMing()))
            {
                if (SuitCharacterPanel.m_pInstance.PurchaseBothRoleAndCloth)
                {
                    // Buying both role and outfit turns the combined coin need into an exchange
                    // tier through ComputeIndexByCoinsNeed.
                    ExchangeIndex = ComputeIndexByCoinsNeed(SuitCharacterPanel.m_pInstance.curNeedCoin4Two);
                    GemExCoin4Suit(ExchangeIndex);
                }
                else
                {
                    CurrencyTypeValuePair[] list = GameRunningData.m_pIns.ComputeUnlockNeed(HeroType.XiaoMing);
                    if (list == null)
                    {
                        // Logs every chip config entry when no unlock cost comes back, to help
                        // trace the missing entry.
                        foreach (var v in ChipManager.m_pIns.ConfigInfo.ConfigInfoMap)
                        {
                            Debug.LogError(v.Key + "\t" + v.Value.ToString());
                        }
                    }
                    if (!GameRunningData.m_pIns.CurrencyInfoMap.ContainsKey(CURRENCY_TYPE.GOLD))
                    {
                        Debug.LogError("No CURRENCY_TYPE.GOLD");
                    }
                    // When the first unlock cost is at least the current gold, the shortfall picks
                    // the tier. For example, needing 30000 with 8000 held leaves 22000, which is
                    // index 1. Otherwise the last stored ExchangeIndex is used.
                    if (list[0].CurrencyValue >= GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue)
                    {
                        ExchangeIndex = ComputeIndexByCoinsNeed(list[0].CurrencyValue -
                            GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
                        GemExCoin4Suit(ExchangeIndex);
                    }
                    else
                    {
                        Invoke_GemExCoin4Suit();
                    }
                }
                SuitCharacterPanel.m_pInstance.SwitchRole(HeroType.XiaoMing);
            }
            else
            {
                SuitCharacterPanel.m_pInstance.Invoke_BuyNewRoleEnough();
            }
        }
        // These cleanup steps run for every close, whatever the purchase was.
        successPayTipObj.Show(false);
        PayManager.m_pIns.purchaseSuccess = false;
        SoundController.m_pIns.PlaySoundByName("Button");
        PayManager.m_pIns.ShowBuyRoleSuccess();
        if (MainPanelLogic.m_pIns.buyItem)
        {
            // buyItemIndex 1 buys the dash item and 2 the shield. Every other value buys the heal
            // item, and each is reported to CollectInfoManager.
            if (MainPanelLogic.m_pIns.buyItemIndex == 1)
            {
                MainPanelLogic.m_pIns.Invoke_BuyIPDash();
                CollectInfoManager.instance.FinishBuyItem("IPDash");
            }
            else if (MainPanelLogic.m_pIns.buyItemIndex == 2)
            {
                MainPanelLogic.m_pIns.Invoke_BuyIPShield();
                CollectInfoManager.instance.FinishBuyItem("IPShield");
            }
            else
            {
                MainPanelLogic.m_pIns.Invoke_BuyIPHealHP();
                CollectInfoManager.instance.FinishBuyItem("IPHealHP");
            }
            MainPanelLogic.m_pIns.buyItem = false;
        }
        // The question panel may not exist, so it is checked for null before the pending
        // extra-answer chance is granted.
        if ((QuestionPanelLogic.m_pIns != null) && (QuestionPanelLogic.m_pIns.BuyQuesChance))
        {
            QuestionPanelLogic.m_pIns.Invoke_MoreAnswerChanceYes();
            QuestionPanelLogic.m_pIns.BuyQuesChance = false;
        }
        // Index 3 is the role entry in the note above ShowSuccessBuy, so callBack runs only after
        // a role purchase.
        if (tIndex == 3 && callBack != null)
        {
            callBack();
            callBack = null;
        }
        if (SuitCharacterPanel.m_pInstance.m_bIsBuying)
        {
            SuitCharacterPanel.m_pInstance.Invoke_CandyNotEnoughBuyBtn();
        }
        // A pending outfit purchase goes ahead only when the previewed role is not XiaoMing,
        // because that case was handled in the exchange block above.
        if(SuitCharacterPanel.m_pInstance.BuySuitIAP
            && CharacterPanelLogic.m_pIns.PreSeeRoleType != HeroType.XiaoMing)
        {
            SuitCharacterPanel.m_pInstance.Invoke_BuyNewSuitBtn();
            SuitCharacterPanel.m_pInstance.BuySuitIAP = false;
        }
        if(UILogic.m_pIns.CurPanelName == PANEL_NAME.RANKDETAIL_PANEL)
        {
            RankDetailPanel.m_pIns.RefreshBtnShow();
        }
    }

    public void ShowFailureBuy()
    {
        FailureBuyPackage.SetActive(true);
        // The tween is reset first, so every failure notice replays its scale animation.
        FailureBuyTween.ResetToBeginning();
        FailureBuyTween.PlayForward();
    }

    public void Invoke_CloseFailureBuy()
    {
        FailureBuyPackage.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    #endregion

    #region 提示购买物品按钮
    public void Invoke_BuyMonthPackageBtn()
    {
        // Reads storage instead of the field, so the 7-day reset, which clears only the stored
        // flag, allows buying again at once.
        int haveBuy = LocalInfoLogic.m_pIns.GetInt("HaveBuyMonthPackage", 0);
        if (haveBuy == 1)
        {
            return;
        }
        PayManager.m_pIns.Invoke_BuyMonthPackage();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyOverValuePackageBtn()
    {
        PayManager.m_pIns.Invoke_BuyOverValuePackage();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuySuperPackageBtn()
    {
        PayManager.m_pIns.Invoke_BuySuperPackage();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    #endregion

    #region　需要金币或钻石时的提示
    NeedMoreCoinCandyTip _needMoreCoinCandyTipObj;
    [HideInInspector]
    public PayType curBuyIndex;
    /// <summary>
    /// Set as a side effect of GetNeedGems and read straight after it in ShowNeedMoreCoinCandy.
    /// </summary>
    int coinNum;
    /// <summary>
    /// The coin tier from 0 to 3 used by the gem-for-coin exchange. GetNeedGems or the
    /// success-close handler sets it before Invoke_GemExCoin or Invoke_GemExCoin4Suit reads it.
    /// </summary>
    int exchangeIndex;
    bool needExchangeCoin;
    public NeedMoreCoinCandyTip needMoreCoinCandyTipObj
    {
        get
        {
            if (null == _needMoreCoinCandyTipObj)
            {
                _needMoreCoinCandyTipObj = RegistTip<NeedMoreCoinCandyTip>("NeedMoreCoinCandyTip");
                _needMoreCoinCandyTipObj.Init(this);
            }
            return _needMoreCoinCandyTipObj;
        }
    }

    public int ExchangeIndex
    {
        get { return exchangeIndex; }
        set { exchangeIndex = value; }
    }

    public bool NeedExchangeCoin
    {
        get { return needExchangeCoin; }
        set { needExchangeCoin = value; }
    }

    public void ShowNeedMoreCoinCandy(CURRENCY_TYPE _type, int _curCost)
    {
        // GetNeedGems must run before coinNum is read, because it fills coinNum and ExchangeIndex.
        int gemNum = GetNeedGems(_curCost);
        needMoreCoinCandyTipObj.ShowNeedMoreCoinCandy(_type, _curCost, gemNum, coinNum, this.beIn360Mode);
    }

    public void Invoke_GemExCoin()
    {
        // Marks that an exchange is pending before starting it. Invoke_GetMoreCoinCandyNO clears
        // the mark.
        NeedExchangeCoin = true;
        PowerupsPanelLogic.m_pIns.GemExchangeCoin(ExchangeIndex);
        needMoreCoinCandyTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_GemExCoin4Suit()
    {
        GemExCoin4Suit(ExchangeIndex);
    }

    public void GemExCoin4Suit(int _index)
    {
        PowerupsPanelLogic.m_pIns.GemExchangeCoin4SuitAbout(_index);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// Tiers by cost: up to 10000 is 30 gems, 10000 coins, index 0; up to 25000 is 60, 25000, 1; up
    /// to 55000 is 120, 55000, 2; anything higher is 200, 98000, 3. For example, 30000 gives 120
    /// gems and index 2. Zero or negative costs fall in tier 0.
    /// </summary>
    public int GetNeedGems(int _curCost)
    {
        int gems = 0;
        if (_curCost <= 10000)
        {
            gems = 30;
            coinNum = 10000;
            ExchangeIndex = 0;
        }
        else if (_curCost > 10000 && _curCost <= 25000)
        {
            gems = 60;
            coinNum = 25000;
            ExchangeIndex = 1;
        }
        else if (_curCost > 25000 && _curCost <= 55000)
        {
            gems = 120;
            coinNum = 55000;
            ExchangeIndex = 2;
        }
        else
        {
            gems = 200;
            coinNum = 98000;
            ExchangeIndex = 3;
        }
        return gems;
    }

    /// <summary>
    /// The same thresholds as GetNeedGems, returning only the coin amount and leaving coinNum and
    /// ExchangeIndex untouched.
    /// </summary>
    public int GetExchangeCoins(int _curCost)
    {
        if (_curCost <= 10000)
        {
            return 10000;
        }
        else if (_curCost > 10000 && _curCost <= 25000)
        {
            return 25000;
        }
        else if (_curCost > 25000 && _curCost <= 55000)
        {
            return 55000;
        }
        return 98000;
    }

    public void Invoke_GetMoreCoinCandyYES()
    {
        // Buys whatever PayType was last placed in curBuyIndex.
        GetMoreCoinCandyYES(curBuyIndex);
    }

    public void GetMoreCoinCandyYES(PayType _payType)
    {
        needMoreCoinCandyTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
        PayManager.m_pIns.callPluginPurchase(_payType);
    }

    public void Invoke_GetMoreCoinCandyNO()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        // Clearing both flags keeps a later success close from running a role exchange the player
        // declined.
        SuitCharacterPanel.m_pInstance.Buy2ExchangeRole = false;
        NeedExchangeCoin = false;
        needMoreCoinCandyTipObj.Show(false);
    }

    public void Invoke_GetMoreCoinCandyAdv(IncentiveVideoAdvId id)
    {
        // Runs the same cleanup as declining, then starts the rewarded video for the given id.
        Invoke_GetMoreCoinCandyNO();
        ALBERIXManager.sharedInstance.DistributeIncentiveVideoAdv((int)id);
    }

    /// <summary>
    /// The same tier thresholds as GetNeedGems, with no side effects. For example, 60000 returns 3.
    /// </summary>
    public int ComputeIndexByCoinsNeed(int _needCoins)
    {
        int _index = 0;
        if (_needCoins <= 10000)
        {
            _index = 0;
        }
        else if (_needCoins > 10000 && _needCoins <= 25000)
        {
            _index = 1;
        }
        else if (_needCoins > 25000 && _needCoins <= 55000)
        {
            _index = 2;
        }
        else
        {
            _index = 3;
        }
        return _index;
    }
    #endregion

    #region 解锁成功提示
    UnlockSuccessTip _unlockSuccessTipObj;

    public UnlockSuccessTip unlockSuccessTipObj
    {
        get
        {
            if (null == _unlockSuccessTipObj)
            {
                // Created without Init, so this tip gets no back-reference.
                _unlockSuccessTipObj = RegistTip<UnlockSuccessTip>("UnlockSuccessTip");
            }
            return _unlockSuccessTipObj;
        }
    }

    public void HandRoleSucesss(int _index)
    {
        unlockSuccessTipObj.HandRoleSucesss(_index, RolePropertyManager.m_pIns.GetRoleName(_index));
        // Refreshes the character panel's upgrade and unlock state right after the tip, so the new
        // role's buttons update.
        CharacterPanelLogic.m_pIns.RefreshUpdateAndUnlockState();
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    public void Invoke_CloseHandRoleSucesssPanel()
    {
        if (callBack != null)
        {
            callBack();
            callBack = null;
        }
        SoundController.m_pIns.PlaySoundByName("Button");
        if (IsShowPKIF && UILogic.m_pIns.CurPanelName == PANEL_NAME.PKENTERANCEPANEL)
        {
            IsShowPKIF = false;
            PKEntrancePanelLogic.m_pIns.ShowPKProgress();
        }
        if(UILogic.m_pIns.CurPanelName == PANEL_NAME.RANKDETAIL_PANEL)
        {
            RankDetailPanel.m_pIns.RefreshBtnShow();
        }
    }
    #endregion

    #region 获取系统布置界面版本信息
    public GameObject ConnectionFailed;

    public void ShowConnectionFailedPanel()
    {
        ConnectionFailed.SetActive(true);
    }

    public void Invoke_CloseConnectPanel()
    {
        // Closing this panel quits the application. Unity ignores Application.Quit inside the
        // editor.
        Application.Quit();
    }

    #endregion
    #region 请求失败提示
    RequestFailTip _requestFailTipObj;

    public RequestFailTip requestFailTipObj
    {
        get
        {
            if (null == _requestFailTipObj)
            {
                _requestFailTipObj = RegistTip<RequestFailTip>("RequestFailTip");
                _requestFailTipObj.Init(this);
            }
            return _requestFailTipObj;
        }
    }

    public void ShowRequestFailTip()
    {
        requestFailTipObj.Show(true);
    }

    public void Invoke_CloseRequestFailTip()
    {
        requestFailTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    /// <summary>
    /// Nothing in this class assigns it, so ShowNeedMoreCoinCandy always passes false.
    /// </summary>
    bool beIn360Mode = false;

    public void Invoke_IAPBuy_360_Gem()
    {
        needMoreCoinCandyTipObj.Show(false);
        PayManager.m_pIns.callPluginPurchase(PayType.Item17);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_IAPBuy_360_Coin()
    {
        needMoreCoinCandyTipObj.Show(false);
        PayManager.m_pIns.callPluginPurchase(PayType.Item16);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    #endregion

    public GameObject MoreGameBtnForEgame;
    public void Invoke_MoreGame()
    {
        if (ALBERIXManager.sharedInstance.payChannel == PAY_CHANNEL.PC_THREENET)
        {
            // The pay info is cast to PayThreeNet only on that channel. Any other type there would
            // throw an InvalidCastException.
            PayThreeNet m_PayThreeNet = (PayThreeNet)ALBERIXManager.sharedInstance.payInfo;
            m_PayThreeNet.More();
        }
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public GameObject RedeemFailedPanel, RedeemNetFailedPanel;

    GiftAwardLogic _giftAwardLogic;
    GiftAwardLogic giftAwardLogic
    {
        get
        {
            if (null == _giftAwardLogic)
            {
                // Comes from the redeem-success tip's object, so the first read also creates that
                // tip.
                _giftAwardLogic = redeemGiftSuccessTipObj.GetComponent<GiftAwardLogic>();
            }
            return _giftAwardLogic;
        }
    }
    RedeemGiftSuccessTip _redeemGiftSuccessTipObj;
    public RedeemGiftSuccessTip redeemGiftSuccessTipObj
    {
        get
        {
            if (null == _redeemGiftSuccessTipObj)
            {
                _redeemGiftSuccessTipObj = RegistTip<RedeemGiftSuccessTip>("RedeemGiftSuccessTip");
                _redeemGiftSuccessTipObj.Init(this);
            }
            return _redeemGiftSuccessTipObj;
        }
    }

    /// <summary>
    /// Cleared by both redeem result handlers.
    /// </summary>
    bool bInGiftRedeem = false;
    public void Invoke_OpenRedeemPanel()
    {
        redeemGiftTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("Button");
        // The code field is emptied on every open, so a previous entry never carries over.
        redeemGiftTipObj.CDK.value = string.Empty;
    }

    public void Invoke_CloseRedeemPanel()
    {
        redeemGiftTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_CloseRedeemFailedPanel()
    {
        RedeemFailedPanel.SetActive(false);
        RedeemNetFailedPanel.SetActive(false);
        redeemGiftSuccessTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    string cdKey = string.Empty;

    public void PopGiftAwardTip(IDictionary<ChipType, int> _map, bool _flag)
    {
        // Bind must run before InitShow so the tip shows the new map.
        giftAwardLogic.Bind(_map);
        giftAwardLogic.InitShow(_flag);
    }

    public void SetAndPopGiftAwardTip(IDictionary<ChipType, int> _map, bool _flag)
    {
        PopGiftAwardTip(_map, _flag);
        redeemGiftSuccessTipObj.Show(true);
    }

    void OnRedeemGiftSuccess(string msg)
    {
        bInGiftRedeem = false;
        // The display map and the granted rewards are each passed through CorrectAward separately,
        // one as a map and one as a string array.
        PopGiftAwardTip(PKLogic.m_pIns.CorrectAward(getAwardMap(msg)), true);
        AnalyseGift(msg);
        redeemGiftTipObj.Show(false);
        redeemGiftSuccessTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    /// <summary>
    /// Parses "type:count" pairs split by ';'. For example, "3:10;5:2;" gives {3:10, 5:2}, and the
    /// trailing empty piece is skipped. Pairs without exactly one colon are dropped, a non-numeric
    /// part makes int.Parse throw, and a repeated type makes Add throw.
    /// </summary>
    IDictionary<ChipType, int> getAwardMap(string _msg)
    {
        IDictionary<ChipType, int> d = new Dictionary<ChipType, int>();
        string[] arr = _msg.Split(';');
        for (int i = 0; i < arr.Length; i++)
        {
            if (arr[i].Equals(string.Empty))
            {
                continue;
            }
            string[] sarr = arr[i].Split(':');
            if (sarr.Length == 2)
            {
                d.Add((ChipType)int.Parse(sarr[0]), int.Parse(sarr[1]));
            }
        }
        return d;
    }

    void AnalyseGift(string msg)
    {
        string[] arr = PKLogic.m_pIns.CorrectAward(msg.Split(';'));
        for (int i = 0; i < arr.Length; i++)
        {
            if (arr[i].Equals(string.Empty))
            {
                continue;
            }
            string[] sarr = arr[i].Split(':');
            if (sarr.Length == 2)
            {
                // The type is converted through Convert2EnumType here, while getAwardMap casts the
                // parsed integer.
                GameRunningData.m_pIns.AcceptReward(sarr[0].Convert2EnumType<ChipType>(), int.Parse(sarr[1]));
            }
        }
    }

    void OnRedeemGiftFailed(string msg)
    {
        bInGiftRedeem = false;
        redeemGiftTipObj.Show(false);
        // A message starting with "Error" shows the redeem-failed panel, and anything else shows
        // the network-failed panel. Exactly one of the two ends up active.
        if (msg.StartsWith("Error"))
        {
            RedeemNetFailedPanel.SetActive(false);
            RedeemFailedPanel.SetActive(true);
        }
        else
        {
            RedeemNetFailedPanel.SetActive(true);
            RedeemFailedPanel.SetActive(false);
        }
    }

    DisMonthPackageTip _disMonthTipObj;
    DisMonthPackageTip disMonthTipObj
    {
        get
        {
            if (null == _disMonthTipObj)
            {
                // Created without Init. Reading MonthTween creates it as well.
                _disMonthTipObj = RegistTip<DisMonthPackageTip>("DisMonthPackageTip");
            }
            return _disMonthTipObj;
        }
    }

    AllHeroPackageTip _allHeroPackageTipObj;
    AllHeroPackageTip allHeroPackageTipObj
    {
        get
        {
            if (null == _allHeroPackageTipObj)
            {
                _allHeroPackageTipObj = RegistTip<AllHeroPackageTip>("AllHeroPackageTip");
                _allHeroPackageTipObj.Init(this);
            }
            return _allHeroPackageTipObj;
        }
    }

    NewYearPackageTip _newYearPackageTipObj;
    NewYearPackageTip newYearPackageTipObj
    {
        get
        {
            if (null == _newYearPackageTipObj)
            {
                _newYearPackageTipObj = RegistTip<NewYearPackageTip>("NewYearPackageTip");
            }
            return _newYearPackageTipObj;
        }
    }

    public void HideNewYearPackage()
    {
        newYearPackageTipObj.Hide();
    }

    public void RefreshNewYearPackageNum(bool _isOver, int _showNum)
    {
        // The count is refreshed first, then the panel is hidden once the offer is over.
        newYearPackageTipObj.RefreshNewYearPackageNum(_isOver, _showNum);
        if (_isOver)
        {
            HideNewYearPackage();
        }
    }

    public void Invoke_OpenIconFacePackage()
    {
        newYearPackageTipObj.Show(true);
        // Opening the panel starts the package-count countdown.
        TimeLimitActivityColdDown.instance.StartPackageNumDown();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void BuyPreferencePackageSuccess()
    {
        newYearPackageTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
        TimeLimitView.instance.IconFacePackageBtn_Obj.SetActive(false);
        // Marking the countdown over is what SpecialOfferBtnInit checks before showing the
        // special-offer button.
        TimeLimitActivityColdDown.instance.m_bIsCountDownOver = true;
    }

    public void Invoke_CloseDiscountIconFacePackage()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_CloseDisMonth()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    LimitActivityTip _limitActivityTipObj;
    LimitActivityTip limitActivityTipObj
    {
        get
        {
            if (null == _limitActivityTipObj)
            {
                _limitActivityTipObj = RegistTip<LimitActivityTip>("LimitActivityTip");
            }
            return _limitActivityTipObj;
        }
    }

    public void Invoke_OpenLimitActivityIntro()
    {
        limitActivityTipObj.OpenLimitActivityTip(ActivityLogic.m_pIns.GemRate, ActivityLogic.m_pIns.CoinRate);
    }

    public GameObject BuyingPopPackage;
    public void ShowBuyingPop()
    {
        BuyingPopPackage.SetActive(true);
    }

    public void HideBuyingPop()
    {
        BuyingPopPackage.SetActive(false);
        // Hiding the buying pop also cancels the purchase in progress.
        ALBERIXManager.sharedInstance.CancelBuy();
    }

    #region Vip系统

    VipTip _vipTipObj;
    VipTip vipTipObj
    {
        get
        {
            if (null == _vipTipObj)
            {
                // Loaded through LoadTip, so it is not added to AllPackageParObjLst.
                _vipTipObj = LoadTip<VipTip>("VipTip");
                _vipTipObj.Init(this);
            }
            return _vipTipObj;
        }
    }

    GameObject vipLevelInfpLittlePanel = null;
    public GameObject VipLevelInfpLittlePanel
    {
        get
        {
            if (null == vipLevelInfpLittlePanel)
            {
                // Reading this property creates the VIP tip if it does not exist yet.
                vipLevelInfpLittlePanel = vipTipObj.gameObject;
            }
            return vipLevelInfpLittlePanel;
        }
    }

    VipUpgradeSuccessTip _vipUpgradeSuccessTipObj;
    VipUpgradeSuccessTip vipUpgradeSuccessTipObj
    {
        get
        {
            if (null == _vipUpgradeSuccessTipObj)
            {
                _vipUpgradeSuccessTipObj = RegistTip<VipUpgradeSuccessTip>("VipUpgradeSuccessTip");
                _vipUpgradeSuccessTipObj.Init(this);
            }
            return _vipUpgradeSuccessTipObj;
        }
    }

    VipDailyGetAwardTip _vipDailyGetAwardTipObj;
    VipDailyGetAwardTip vipDailyGetAwardTipObj
    {
        get
        {
            if (null == _vipDailyGetAwardTipObj)
            {
                _vipDailyGetAwardTipObj = RegistTip<VipDailyGetAwardTip>("VipDailyGetAwardTip");
                _vipDailyGetAwardTipObj.Init(this);
            }
            return _vipDailyGetAwardTipObj;
        }
    }

    VipBuffType curType;
    /// <summary>
    /// 显示当前的俱乐部等级
    /// </summary>
    public void ShowCurVipTipInfo(VipBuffType _tType)
    {
        // Skipped entirely while the VIP info panel is open. The type is not even recorded then.
        if ((null != VipSystemPanelLogic.m_pIns) && (VipSystemPanelLogic.m_pIns.m_bIsVipInfoPanel))
        {
            return;
        }
        // Recorded before the tutorial check, so ShowVipUpgradeSuccess can reshow the last
        // requested type after a tutorial.
        curType = _tType;
        if (TutorialManager.m_pIns.m_Enable)
        {
            return;
        }

        int curLv = Singleton<VipRunningData>.Instance.CurVipLevel;
        // The level 1 entry is always passed as the reference VIP, whatever the current level is.
        Vip tmpVip = (Vip)Singleton<VipRunningData>.Instance.GetVipInfo(1);
        // The icon comes from ViplevelTagMap, which has keys 0 to 3 only.
        vipTipObj.ShowCurVipTipInfo(_tType, ViplevelTagMap[curLv], curLv, tmpVip);
    }

    /// <summary>
    /// 升级成功提示
    /// </summary>
    public void ShowVipUpgradeSuccess()
    {
        // Resetting this lets the next acceptVipAward grant the award for the new level on the
        // same day.
        hasAcceptThisDayVipAward = false;
        // Uses the level before the upgrade. For example, reaching level 2 shows the key 1 tag,
        // "Icon_Platinum Vip".
        vipUpgradeSuccessTipObj.ShowVipUpgradeSuccess(ViplevelTagMap[Singleton<VipRunningData>.Instance.CurVipLevel - 1]);
        ShowCurVipTipInfo(curType);
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    /// <summary>
    /// 关闭升级成功窗口
    /// </summary>
    public void Invoke_CloseVipUpVipLevelSuccessPanel()
    {
        vipUpgradeSuccessTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
        // The daily award follows right after the upgrade notice closes.
        ShowDailyGetAwardPanel();
    }

    bool getAwardstate = false;
    /// <summary>
    /// 显示每日礼包
    /// </summary>
    public void ShowDailyGetAwardPanel(bool _state = false)
    {
        // Passing true makes the daily-log pop open after the award. If the award was already
        // taken today, acceptVipAward opens it at once.
        getAwardstate = _state;
        acceptVipAward();
    }

    VipGoldEXAwardTip _vipGoldEXAwardTipObj;
    VipGoldEXAwardTip vipGoldEXAwardTipObj
    {
        get
        {
            if (null == _vipGoldEXAwardTipObj)
            {
                _vipGoldEXAwardTipObj = RegistTip<VipGoldEXAwardTip>("VipGoldEXAwardTip");
                _vipGoldEXAwardTipObj.Init(this);
            }
            return _vipGoldEXAwardTipObj;
        }
    }

    /// <summary>
    /// 关闭礼包领取
    /// </summary>
    public void Invoke_CloseDailyGetAwardPanel()
    {
        vipDailyGetAwardTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
        // A pending daily-log request is handled first and then cleared. Otherwise, at VIP level
        // 1, the gold-exchange award tip opens.
        if (getAwardstate)
        {
            UILogic.m_pIns.RegistPanel(PANEL_NAME.DAILYLOG_PANEL, "DailyLogPanel");
            DailyLogPanel.m_pIns.ShowAddUpLogAwardPop();
            getAwardstate = false;
        }
        else if (Singleton<VipRunningData>.Instance.CurVipLevel == 1)
        {
            vipGoldEXAwardTipObj.Show(true);
        }

    }

    /// <summary>
    /// vip提升
    /// </summary>
    public void Invoke_ButtomVipTipBuy()
    {
        // Max level returns before any purchase or sound.
        if (Singleton<VipRunningData>.Instance.IsMaxVipLevel)
        {
            return;
        }
        BuyVip();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    void BuyVip()
    {
        // Levels 0, 1 and 2 buy Item31, Item32 and Item33 to move up one level. Any other level
        // only logs an error.
        switch (Singleton<VipRunningData>.Instance.CurVipLevel)
        {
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



    /// <summary>
    /// vip数据图片对照
    /// </summary>
    IDictionary<int, string> ViplevelTagMap = new System.Collections.Generic.Dictionary<int, string>
    {
        {0, "Icon_Gold Vip"},{1, "Icon_Platinum Vip"},{2, "Icon_Diamonds Vip"},{3, "Icon_Diamonds Vip"}
    };
    #endregion
    RequestCacheAnim _requestCacheAnimObj;
    public RequestCacheAnim requestCacheAnimObj
    {
        get
        {
            if (null == _requestCacheAnimObj)
            {
                // Loaded through LoadTip, so it is not added to AllPackageParObjLst.
                _requestCacheAnimObj = LoadTip<RequestCacheAnim>("RequestCacheAnim");
            }
            return _requestCacheAnimObj;
        }
    }
    public void ShowRequestCacheAnim(bool _state, bool _needMask = false)
    {
        requestCacheAnimObj.ShowRequestCacheAnim(_state, _needMask);
        // The button sound plays whether the animation is being shown or hidden.
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    RequestFailNewTip _requestFailNewTipObj;
    RequestFailNewTip requestFailNewTipObj
    {
        get
        {
            if (null == _requestFailNewTipObj)
            {
                _requestFailNewTipObj = RegistTip<RequestFailNewTip>("RequestFailNewTip");
                _requestFailNewTipObj.Init(this);
            }
            return _requestFailNewTipObj;
        }
    }

    public void ShowRequestFail(string _str)
    {
        // The text is set before the panel is shown, so it never opens with stale content.
        requestFailNewTipObj.SetContent(_str);
        requestFailNewTipObj.Show(true);
    }

    public void Invoke_CloseRequestFail()
    {
        requestFailNewTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    [SerializeField]
    private GameObject blackLastRankMask;
    public void ShowBlackLastRankMask(bool _state)
    {
        blackLastRankMask.SetActive(_state);
    }

    public GameObject[] InitPanelIcon;
    public void HideInitPanelIcon()
    {
        // Every entry must be assigned. A null element throws partway through, and the icons
        // before it stay switched.
        for (int i = 0; i < InitPanelIcon.Length; i++)
        {
            InitPanelIcon[i].SetActive(false);
        }
    }
    public void ShowInitPanelIcon()
    {
        for (int i = 0; i < InitPanelIcon.Length; i++)
        {
            InitPanelIcon[i].SetActive(true);
        }
    }

    #region 每日登陆礼包通知
    void OnEnable()
    {
        // OnDisable removes this subscription. Without that, the static event would keep calling a
        // disabled or destroyed instance.
        ServerTimeManager.OnDateChangeEvent += onDateChangeGetDailyAwardEventHandler;
    }

    void OnDisable()
    {
        ServerTimeManager.OnDateChangeEvent -= onDateChangeGetDailyAwardEventHandler;
    }

    /// <summary>
    /// On a new server date, the VIP daily award is granted first. Then today's month-card reward
    /// opens if the stored month card is active and today's claim flag is 0.
    /// </summary>
    void onDateChangeGetDailyAwardEventHandler(System.DateTime _newDate)
    {
        // A new day's award is not yet accepted.
        hasAcceptThisDayVipAward = false;
        acceptVipAward();
        if (LocalInfoLogic.m_pIns.GetInt("HaveBuyMonthPackage", 0) == 1 && GamePlayerPrefsData.Instance.HaveGetTodayMonthPackage == 0)
        {
            ShowMonthPackageToday();
        }
    }

    /// <summary>
    /// Not persisted here: it starts false for each new instance and is reset by date changes and
    /// upgrades.
    /// </summary>
    bool hasAcceptThisDayVipAward = false;
    /// <summary>
    /// 领取日常礼包
    /// </summary>
    void acceptVipAward()
    {
        // Level 0 gets nothing, and any pending daily-log request stays pending.
        if (Singleton<VipRunningData>.Instance.CurVipLevel == 0)
        {
            return;
        }
        // Level 1 also gets 50 gems on top of the level's award map, but only on the first grant
        // of the day.
        if (Singleton<VipRunningData>.Instance.CurVipLevel == 1 && !hasAcceptThisDayVipAward)
        {
            GameRunningData.m_pIns.UpdateGem(50);
        }
        if (!hasAcceptThisDayVipAward)
        {
            hasAcceptThisDayVipAward = true;
            vipDailyGetAwardTipObj.ShowVipAward(Singleton<VipRunningData>.Instance.CurVipLevel);
            // The award map comes from GetVipInfo() with no argument.
            PayManager.m_pIns.AcceptPurchaseItem(Singleton<VipRunningData>.Instance.GetVipInfo().AwardMap);
            SoundController.m_pIns.PlaySoundByName("GetProp");
            // The item-begin panel may not exist, so its remaining counts are refreshed only when
            // it does.
            if (null != ItemBeginPanelLogic.m_pIns)
            {
                ItemBeginPanelLogic.m_pIns.RefreshSurplusNumber();
            }
        }
        else if (getAwardstate)
        {
            UILogic.m_pIns.RegistPanel(PANEL_NAME.DAILYLOG_PANEL, "DailyLogPanel");
            DailyLogPanel.m_pIns.ShowAddUpLogAwardPop();
            getAwardstate = false;
        }
    }
    #endregion
}
