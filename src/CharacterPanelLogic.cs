/*
 * Runs the character selection panel, which previews one hero at a time along a fixed chain of
 * eight heroes. For each hero it switches the unlock, upgrade, full-level and one-click-max
 * buttons according to the hero's active state, its max level and flags stored per hero in
 * LocalInfoLogic. Init runs when the panel opens: it picks the hero to preview, then
 * ShowUnlockPanel sets the buttons and cost labels, and showCurHeroModel dresses the model. The
 * next and previous handlers, the unlock handler and the purchase callbacks all call
 * ShowUnlockPanel again, so the buttons keep following the hero on screen.
 */
using System.Collections.Generic;
using UnityEngine;
using StudyItemContainerShell;
using ChangeSuitManagerShell;
using GameLocalInfo;
using SuperTutor;
using GameLogicNew;
using HeroType = GameLogicNew.RoleLogicNew.HeroType;

public class CharacterPanelLogic : BaseWin
{
    /// <summary>
    /// Only Awake assigns this field, through the private setter of m_pIns.
    /// </summary>
    private static CharacterPanelLogic _pIns = null;

    #region 一些按钮定义
    //CURRENCY_TYPE类型
    [SerializeField]
    private GameObject goldObj;
    [SerializeField]
    private GameObject candyObj;

    //如果具有此GameObject引用才显示特惠礼包 并且点击打开的也是此面板 传的参数不同 而已
    public GameObject SpecialOfferBtn;
    public GameObject OverValueBtn;
    private int IconFaceBuy;
    #endregion 一些按钮定义

    public UISprite BG; 

    [SerializeField]
    private List<GameObject> HeroCircleLst;
    [SerializeField]
    private NGUIButton suitBtn;

    private GameObject effect;
    #region 预制体的引用 其实不应该出现在面板里的
    public UIAtlas ItemAboutPanelAtlas; 
    public UIAtlas OtherPanel;

    //标记打折的数目
    public UISprite SpecialPakagePrice_Sprite;
    public UILabel TotalCoinsTxt;
    public UILabel TotalGemsTxt;
    #endregion 预制体的引用 其实不应该出现在面板里的

    //是否需要自动触发换装 促使用户换装
    bool needClickChangeSuit = false;

    /// <summary>
    /// The hero currently previewed, read and written through PreSeeRoleType. Init can change it
    /// without calling ActiveHero, so it may differ from GameRunningData's current hero.
    /// </summary>
    private int preSeeRoleType = HeroType.BHSon;

    #region 游戏设计过时代码  原来用来换角色的 现在可能不要了 但是数据还得用 用角色映射表替代
    /// <summary>
    /// Forward links of the preview chain: BHSon, Panada, BHFather, BHMother, Sugar, XiaoMing,
    /// MeiXian, IronFaceMan. IronFaceMan is never a key and BHSon is never a value, which makes
    /// them the two ends that the next and previous handlers stop at.
    /// </summary>
    static readonly Dictionary<int, int> preNextRoleMap = new Dictionary<int, int> 
    {
        {HeroType.BHSon,HeroType.Panada},
        {HeroType.Panada,HeroType.BHFather},
        {HeroType.BHFather,HeroType.BHMother},
        {HeroType.BHMother,HeroType.Sugar},
        {HeroType.Sugar,HeroType.XiaoMing},
        {HeroType.XiaoMing,HeroType.MeiXian},
        {HeroType.MeiXian,HeroType.IronFaceMan},
    };

    #endregion 游戏设计过时代码  原来用来换角色的 现在可能不要了 但是数据还得用 用角色映射表替代

    #region 解锁界面的引用 一般是模仿新手引导界面 亮个背景 加个解锁方式的浮框
    public GameObject LastRoleBtn;
    public GameObject NextRoleBtn;
    public GameObject unlockPanel;//解锁的面板
    public GameObject unlock_IconFace;

    public UISprite curRoleIcon;
    public UILabel text_CurRoleChipNum;//mei功能暂时用来显示已经获取的馒头片数
    public UILabel text_CurRoleNeedChipNum;//mei功能暂时用来显示需要的馒头片

    public UILabel text_PanelNeedRoleNum;//非IconFace的角色需要的数量 通过哪种物品

    //页面打开 右下角的几个可以存在的按钮
    public GameObject button_Upgrade;
    public GameObject button_Unlock;
    public GameObject button_MaxSee;
    public UISprite FullTxt;
    NGUIButton _fullBtn;
    public GameObject button_OneClickMax;

    //浮框显示 
    public GameObject UnlockPanel_gemIcon;
    public GameObject UnlockPanel_goldIcon;
    public UILabel text_PanelUnlockCost; 
    /// <summary>
    /// Panel_cType and Panel_NeedNum keep the last entry of the unlock cost that ShowUnlockPanel
    /// computed.
    /// </summary>
    public CURRENCY_TYPE Panel_cType;
    public int Panel_NeedNum;

    // 奖励来源
    public IDictionary<ItemStructs.StudyItemType, string> RoleUnlockWhereMap = new Dictionary<ItemStructs.StudyItemType, string>
    {
        {ItemStructs.StudyItemType.SugarChip,"答题获得角色碎片"},
        {ItemStructs.StudyItemType.MeiXianChip,"答题获得角色碎片"},
        {ItemStructs.StudyItemType.FatherChip,"每日登陆获得角色碎片"},
        {ItemStructs.StudyItemType.MotherChip,"乐跑中获得角色碎片"},
        {ItemStructs.StudyItemType.XiaoMingChip,"乐跑中获得角色碎片"},
        {ItemStructs.StudyItemType.PanadaChip,"PK模式中获得角色碎片"},
    };
    private int CurRoleChipNum, NeedChipNum;
    #endregion 解锁界面的引用 一般是模仿新手引导界面 亮个背景 加个解锁方式的浮框

    /// <summary>
    /// Two-press guard for Invoke_StartGame: true means the suit offer was just shown, and the next
    /// press starts the game.
    /// </summary>
    public bool ShowCurSuitBeforeStartGame;

    #region 比较重要的 角色容器 多装配性 轻装备性

    public UILabel couldUpdateNum; //不包含怒药的角色思思量显示
    public GameObject AllHeroBtn;  //点击开启 全乐跑礼包的按钮

    #endregion 比较重要的 角色容器 多装配性 轻装备性

    /// <summary>
    /// Stays false until the first OnEnable finishes, so the interstitial ad is skipped on the
    /// first opening and requested on every later one.
    /// </summary>
    private bool once = false;
    public UILabel CanExchangeTypeNumText;
    /// <summary>
    /// Rebuilt from zero by RefeshExChangeNum on each call.
    /// </summary>
    private int m_nCanExchangeTypeNum=0;

    [SerializeField]
    private UILabel couldUpgradeNumTxt;

    public GameObject IconFacePackageBtn_Obj;                            //活动礼包按钮
    public UILabel OneMinCountDown_lab;                                     //一分钟的倒计时
    public UILabel LimitPreActivity_lab;                                   //限量抢到了
    public UILabel LimitActivityNotStart_Lab;                               //限时活动未开启
    public GameObject Limit_Pic;                                             //限时的图
    public GameObject Active_Pic;                                           //激活的图

    public static CharacterPanelLogic m_pIns
    {
        get
        {
            // When no instance exists yet, RegistPanel is asked to create the panel. The getter
            // then returns whatever _pIns holds, and only this component's Awake sets that.
            if (_pIns == null)
            {
                Debug.Log("UILogic m_pIns使用");
                UILogic.m_pIns.RegistPanel(UIEnum.PANEL_NAME.CHARACTER_PANEL, "CharacterPanel");
            }
            return _pIns;
        }
        private set
        {
            _pIns = value;
        }
    }
    
    void Awake()
    {
        // Assigned first, so that later reads of m_pIns find an instance and do not register the
        // panel again.
        m_pIns = this;

        // The effect object is cached from RoleModel once. ShowEffect and HideEffect only toggle
        // it, and most handlers that leave for another panel hide it.
        effect = RoleModel.m_pIns.Effect;

        // CharacterManager receives the CharacterBase on this same GameObject and the hero circle
        // list. The later model, wing and full-view calls all go through it.
        CharacterManager.m_pIns.Init(GetComponent<CharacterBase>());
        CharacterManager.m_pIns.SetHeroCircleLst(HeroCircleLst);

        // EventDelegate.Set replaces any delegates already on the button. The suit button goes
        // straight to the suit panel's buy handler, the same one Invoke_StartGame opens.
        EventDelegate.Set(suitBtn.onClick, () =>
        {
            SuitCharacterPanel.m_pInstance.Invoke_CharacterPanelBuySuitBtn();
        });

        UIBackgroundFit.AdaptiveBG(BG);
        UIBackgroundFit.AdaptiveCoinGem(goldObj);
        UIBackgroundFit.AdaptiveCoinGem(candyObj);

        // Subscribed once for the panel's lifetime and removed in OnDestroy. OnEnable also calls
        // the handler directly, so the badge is correct before the first change event fires.
        Singleton<PowerupLogic>.Instance.OnCouldUpgradeNumChangeEvent += onCouldUpgradeNumChangeHandler;
    }

    void OnDestroy()
    {
        Singleton<PowerupLogic>.Instance.OnCouldUpgradeNumChangeEvent -= onCouldUpgradeNumChangeHandler;
    }

    public void ShowEffect()
    {
        effect.SetActive(true);
    }
    public void HideEffect()
    {
        effect.SetActive(false);
    }

    void Start()
    {
        // Read once at start. ShowUnlockPanel reads the same key again while IronFaceMan's preview
        // suit index is below 2, and BuyIconFaceSuccess writes 1 to it.
        IconFaceBuy = LocalInfoLogic.m_pIns.GetInt("IconFaceHasBuy", 0);

        InitSpecialPakageBtn();   
    }
    private void InitSpecialPakageBtn()
    {
        SpecialPakagePrice_Sprite.spriteName = "Text_0.01";
    }

    /// <summary>
    /// 统计标签值事件绑定。
    /// </summary>
    public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {
        //绑定当前信息及更新式现实。
        TotalCoinsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
        // Both the GOLD and the GEM entries must be present, because they are read without
        // checking.
        TotalGemsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);

        // Each call adds new handlers to both currency pairs. After the initial values are set
        // above, these lambdas write each changed value straight into this panel's labels.
        _currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += (_currencyValue) =>
        {
            TotalCoinsTxt.SetText(_currencyValue);
        };
        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += (_currencyValue) =>
        {
            TotalGemsTxt.SetText(_currencyValue);
        };
    }


    private void fixedPosition()
    {
        // During the tutorial the preview stays on the hero chosen in Init.
        if (TutorialManager.m_pIns.m_Enable)
        {
            return;
        }
        // The finish flag is consumed here: coming back from the finish panel clears it and skips
        // the random pick once.
        if (FinishPanelLogic.m_pIns.IsFinishFlag)
        {
            FinishPanelLogic.m_pIns.IsFinishFlag = false;
            return;
        }

        //有必要的话每次打开面板换全角色动画位置  冲动人的第一眼  爸爸 妈妈 妹妹 妹夫 还有ME 
        //只有在MisXianChangeSuit面板完全解锁解锁才开这个   因为这几个角色的最后一套比较囧  快离开当前面板想要解脱
        if (!Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(HeroType.BHFather, 2)
            && !Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(HeroType.MeiXian, 2)
            && !Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(HeroType.IronFaceMan, 2))
        {
            // A random pick happens only while none of BHFather, MeiXian and IronFaceMan has suit
            // index 2 unlocked. Random.Range with int arguments excludes the upper bound, so
            // randNum is 1, 2 or 3 and the default branch is not reached.
            int randNum = UnityEngine.Random.Range(1, 4);
            switch (randNum)
            {
                case 1: PreSeeRoleType = HeroType.BHFather; break;
                case 2: PreSeeRoleType = HeroType.MeiXian; break;
                case 3: PreSeeRoleType = HeroType.IronFaceMan; break;
                default: PreSeeRoleType = GameRunningData.m_pIns.CurHeroType; break;
            }
           //任务:点击三个不同的角色 就通过了 必须是换过 但不算换服装的  只会触发一次
            if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickSuitPreview" + PreSeeRoleType, 0)==0)
            {
                // The key is the prefix joined with the role number; for example, role 3 reads
                // "ThisRoleClickSuitPreview3". A stored 0, or no entry at all, makes Init press
                // the change-suit button.
                needClickChangeSuit = true;
            }
        }

    }
    public void Init()
    {

        //检测是不是从批量购买界面打开的购买面板
        if (UnLockCharacterWin.m_pInstance.gameBuyRole)
        {
            // A purchase started from the batch-buy window makes the bought hero current before
            // the preview is chosen.
            GameRunningData.m_pIns.CurHeroType = UnLockCharacterWin.m_pInstance.gameBuyRoleIndex;
        }
        //PK状态就直接显示正在PK的角色而不是上次显示的角色嘛..
        if (PKRunningLogic.m_pIns.BeInPKModel)
        {
            // In PK mode the preview keeps the previously seen hero and makes it active, instead
            // of taking the current hero.
            GameRunningData.m_pIns.ActiveHero(PreSeeRoleType);
        }
        else { 
            // Outside PK mode the preview starts at the current hero. fixedPosition runs after
            // this assignment because it may replace that hero with a random one.
            PreSeeRoleType = GameRunningData.m_pIns.CurHeroType;
            fixedPosition();
        }

        Singleton<QuestionLogic>.Instance.BoxAnimPlaying = false;//解决问号从第一次打开界面后就不是闪动状态了的问题

        ShowCouldUpdateNumber();

        RefeshExChangeNum();

        //打开角色面板  就能看到花几分钟换装
        if (needClickChangeSuit)
        {
            //触发换装
            SuitPreviewLogic.m_pIns.Invoke_ChangeSuitBtn();
            // Cleared right after use, so the forced suit change fires once for each time the flag
            // is set.
            needClickChangeSuit = false;
        }

        // The buttons and cost labels are set first, then the model is shown in its preview suit.
        ShowUnlockPanel(PreSeeRoleType);
        showCurHeroModel();

        //最后与最下角色的切换
        if (PreSeeRoleType == HeroType.IronFaceMan)
        {
            // The end buttons follow the chain ends: there is no next button at IronFaceMan and no
            // previous button at BHSon.
            NextRoleBtn.SetActive(false);
            LastRoleBtn.SetActive(true);
        }
        else if (PreSeeRoleType == HeroType.BHSon)
        {
            LastRoleBtn.SetActive(false);
            NextRoleBtn.SetActive(true);
        }
        else
        {
            NextRoleBtn.SetActive(true);
            LastRoleBtn.SetActive(true);
        }
     }
    #region 满级界面 刷新满级按钮显示
    private void updateFullSeeBtn()
    {
        // The per-hero flag picks the caption: 1 shows the cancel sprite, and anything else shows
        // the full-level sprite. Both the label sprite and the button's normal sprite are written,
        // so the two agree.
        if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0) == 1)
        {
            //上标记 又设置一次按钮值 只会触发一次音效
            FullTxt.spriteName = "Text_Quxiao";
            fullBtn.normalSprite = "Text_Quxiao";
        }
        else
        {
            //上标记 又设置一次按钮值 只会触发一次音效
            FullTxt.spriteName = "Text_Full level";
            fullBtn.normalSprite = "Text_Full level";
        }
    }
    #endregion 满级界面 刷新满级按钮显示

    #region 核心界面显示 显示当前角色
    void showCurHeroModel()
    {
        // The model is dressed in the suit that ChangeSuitManager reports as this hero's preview
        // index. Invoke_StartGame checks separately whether that suit is unlocked.
        CharacterManager.m_pIns.ShowCurHeroModel(PreSeeRoleType);

        SuitPreviewLogic.m_pIns.DressThisSuit(PreSeeRoleType, Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(PreSeeRoleType));
    }
    #endregion 核心界面显示 显示当前角色



    //跳转到能力界面
    public void Invoke_Powerups()
    {
        // Every handler here that leaves for another panel calls BringIn for the target and then
        // PushPanel for this panel.
        UILogic.m_pIns.BringIn(UIEnum.PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(UIEnum.PANEL_NAME.CHARACTER_PANEL);
        HideEffect();

        SoundController.m_pIns.PlaySoundByName("Button", false);

        //界面显示
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Prop);
    }

    //能力升级界面 升
    public void Invoke_Upgrade()
    {
        // The upgrade panel is registered and initialised before it is brought in, whereas the
        // powerups panel is brought in before InitShow.
        UILogic.m_pIns.RegistPanel(UIEnum.PANEL_NAME.UPGRADE_PANEL, "UpgradePanel");
        UpgradePanelLogic.m_pIns.InitShow();
        UILogic.m_pIns.BringIn(UIEnum.PANEL_NAME.UPGRADE_PANEL);
        UILogic.m_pIns.PushPanel(UIEnum.PANEL_NAME.CHARACTER_PANEL);
        HideEffect();

        SoundController.m_pIns.PlaySoundByName("Button", false);

    }



    public int PreSeeRoleType
    {
        get { return preSeeRoleType; }
        set { preSeeRoleType = value; }
    }
    NGUIButton fullBtn
    {
        get
        {
            // Fetches the NGUIButton on FullTxt's GameObject the first time it is needed and
            // caches it afterwards.
            if (null == _fullBtn)
            {
                _fullBtn = FullTxt.GetComponent<NGUIButton>();
            }

            return _fullBtn;
        }
    }
    
    public void RefreshUpdateAndUnlockState()
    {
        // Hides the unlock button and panel outright, so it suits heroes that are already active.
        // The full-level flag then chooses between upgrade and one-click-max. BuyIconFaceSuccess
        // calls this.
        button_Unlock.SetActive(false);
        unlockPanel.SetActive(false);

        if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0) == 1)
        {
            button_Upgrade.SetActive(false);
            button_OneClickMax.SetActive(true);
        }
        else
        {
            button_Upgrade.SetActive(true);
            button_OneClickMax.SetActive(false);
        }

        
    }
    

    public void RefreshBtnStateForAllHeroPackage()
    {
        // Panada and IronFaceMan are left untouched. A hero at max level is also left as it is.
        // Any other hero loses the unlock panel and gets the upgrade button, whether it is active
        // or not.
        if (PreSeeRoleType == HeroType.Panada || PreSeeRoleType == HeroType.IronFaceMan)
        { 
            return;
        }
        //您当前正在使用的是满级角色
        if (GameRunningData.m_pIns.RoleLevelMax(PreSeeRoleType))
        { 
        
        }
            //合法角色偶可能有三个按钮状态 需要解锁
        else
        { 
            button_Unlock.SetActive(false);
            unlockPanel.SetActive(false);
            button_Upgrade.SetActive(true);
        }
    }


    //下个界面角色

    public void Invoke_NextPresentShowRole()
    {
        // At IronFaceMan the preview does not move; only the buttons, badge and labels refresh.
        if (PreSeeRoleType != HeroType.IronFaceMan)
        {
            //获取下一个角色类型
            PreSeeRoleType = preNextRoleMap.GetValueByKey(PreSeeRoleType, HeroType.BHSon);

            // The new preview hero becomes active in GameRunningData before its model is shown.
            GameRunningData.m_pIns.ActiveHero(PreSeeRoleType);

            //显示角色
            showCurHeroModel();
        }
        if (PreSeeRoleType == HeroType.IronFaceMan)
        {
            NextRoleBtn.SetActive(false);
        }
        ShowCouldUpdateNumber();
        //L显示 脚本通讯不通畅  这样写能让通讯通畅 将分配的角色赋值给  当前角色
        ShowUnlockPanel(PreSeeRoleType);
        // After a forward step there is always an earlier hero, so the back button is shown
        // unconditionally.
        LastRoleBtn.SetActive(true);
        SoundController.m_pIns.PlaySoundByName("ChangeRoles", false);

        //下个界面 通知换装界面刷新列表
        SuitCharacterPanel.m_pInstance.SwitchRole(PreSeeRoleType);
    }

    public void ShowUnlockPanel(int _roleType)
    {
        // Defaults for every hero: max-view is shown and one-click-max is hidden. Later steps
        // override both.
        button_MaxSee.SetActive(true);
        button_OneClickMax.SetActive(false);

        //满级就不显示任何东西了
        if (GameRunningData.m_pIns.RoleLevelMax(_roleType))
        {
            // At max level neither upgrade nor max-view is offered. The active-state branch below
            // keeps upgrade hidden as well.
            button_Upgrade.SetActive(false);
            button_MaxSee.SetActive(false);
        }
        //界面刚打开 模型出来的时候 对里面按钮初始化显示
        if (_roleType == HeroType.BHSon)
        {
            // BHSon never gets the floating unlock panel.
            button_Upgrade.SetActive(true);
            if (GameRunningData.m_pIns.RoleLevelMax(_roleType))
            {
                button_Upgrade.SetActive(false);
            }
            button_Unlock.SetActive(false);
            unlockPanel.SetActive(false);
        }
        else if (_roleType == HeroType.IronFaceMan)
        {
            unlockPanel.SetActive(false);

            // Once IronFaceMan's preview suit index reaches 2, the IconFace unlock prompt is
            // hidden. Below that, only the stored purchase flag is re-read, and the prompt keeps
            // its current visibility.
            if (Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(HeroType.IronFaceMan) >= 2)
            {
                unlock_IconFace.SetActive(false);
            }
            else
            {
                IconFaceBuy = LocalInfoLogic.m_pIns.GetInt("IconFaceHasBuy", 0);
            }
        }
        else 
        {
            // Every other hero starts with the unlock panel shown. The active-state check below
            // hides it again for heroes that are already unlocked.
            SuitPreviewLogic.m_pIns.AdvUnlockObj.SetActive(false);
            unlockPanel.SetActive(true);
            unlock_IconFace.SetActive(false);
        }

        // Both currency icons are hidden here, and the cost step re-shows only the one that
        // matches.
        UnlockPanel_gemIcon.SetActive(false);
        UnlockPanel_goldIcon.SetActive(false);

        //当前角色是激活状态  这时候面板上就不应该有解锁按钮
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[_roleType].RoleRunningInfoObj.HeroState != (int)HERO_STATE.UNACTIVE)
        {
            // Any state other than UNACTIVE counts as unlocked. LoadedHeroInfoMap is indexed
            // directly, so it must hold the hero.
            unlockPanel.SetActive(false);
            button_Upgrade.SetActive(true);
            button_Unlock.SetActive(false);

            if (GameRunningData.m_pIns.RoleLevelMax(_roleType))
            {
                button_Upgrade.SetActive(false);
            }
            else if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + _roleType,0)==1)
            {
                // With the full-level view toggled on, one-click-max replaces upgrade. A max-level
                // hero gets neither.
                button_Upgrade.SetActive(false);
                button_OneClickMax.SetActive(true);
            }
        }
        //反之 就有一个解锁浮框 三个不同的按钮
        else
        {
            //闲逛界面使用strip方式退出 这时候换角色的时候仍然是IconFace
            if (_roleType != HeroType.IronFaceMan)
            {
                // For IronFaceMan, the IconFace prompt set above stands in for this panel.
                unlockPanel.SetActive(true);
                unlock_IconFace.SetActive(false);
            }


            // A locked hero always gets the unlock button and never the upgrade button.
            button_Unlock.SetActive(true);
            button_Upgrade.SetActive(false);
        }

        // A null result means there is no price, and Invoke_UnlockCharacter treats that as a hero
        // sold only in a package.
        CurrencyTypeValuePair[] needArray = GameRunningData.m_pIns.ComputeUnlockNeed(_roleType);
        if (needArray != null)
        {
            // Only the last entry survives the loop: for {GOLD 500, GEM 20} the label shows 20
            // with the gem icon. CurrencyValue is cast to int, which drops any fraction. If the
            // array is null, the label keeps its previous text and both icons stay hidden.
            for (int i = 0; i < needArray.Length; i++)
            {
                Panel_cType = needArray[i].CurrencyType;
                Panel_NeedNum = (int)needArray[i].CurrencyValue;
            }

            text_PanelUnlockCost.SetText(Panel_NeedNum);

            if (Panel_cType.Equals(CURRENCY_TYPE.GEM))
            {
                UnlockPanel_gemIcon.SetActive(true);
            }
            else
            {
                UnlockPanel_goldIcon.SetActive(true);
            }
        }

        //解锁面板现实要解锁多少钱
        if (ChipManager.m_pIns.ConfigInfo.ConfigInfoMap.ContainsKey(_roleType))
        {
            // The role's config entry gives the chip type and the count needed. A hero without an
            // entry keeps the chip labels of the previously shown hero.
            ItemStructs.StudyItemType type = ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[_roleType].ChipNeedInfo.CType;

            // The collection map is read by chip type without checking, so that chip type must
            // have an entry.
            CurRoleChipNum = (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[type].ItemCount;

            NeedChipNum = ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[_roleType].ChipNeedInfo.CCount;


            // The count is split over two labels; for example, three of ten chips shows 3 and
            // "/10".
            text_CurRoleChipNum.SetText(CurRoleChipNum);

            //这里省略了一些美感UI的工作
            text_CurRoleNeedChipNum.SetText("/" + NeedChipNum);

            // As initialised, the map holds six chip types. Any other chip type makes the indexer
            // throw KeyNotFoundException.
            string describe = RoleUnlockWhereMap[type];

            text_PanelNeedRoleNum.SetText(describe);

            curRoleIcon.spriteName = IconTool.GetIconName(type);
        }
        

        // The full-level caption and the suit display are refreshed last, for the hero passed in.
        updateFullSeeBtn();


        //切换角色的时候 读取后台总共是购买几件套了 一般是2件套
        SuitPreviewLogic.m_pIns.UpdateSuitAboutShow(_roleType, Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(_roleType));

    }


    //上个界面角色

    public void Invoke_LastPresentShowRole()
    {
        // At BHSon there is no earlier hero, so only the buttons, sound and suit panel are
        // updated.
        if (PreSeeRoleType != HeroType.BHSon)
        {
            //获取上一个角色类型
            int temp = preNextRoleMap.GetKeyByValue(PreSeeRoleType);
            // The map is searched with the current hero as the value, the reverse of the lookup in
            // Invoke_NextPresentShowRole.
            PreSeeRoleType = temp;

            GameRunningData.m_pIns.ActiveHero(PreSeeRoleType);

            //显示角色
            showCurHeroModel();

            //L显示 脚本通讯不通畅  这样写能让通讯通畅 将分配的角色赋值给  当前角色
            ShowUnlockPanel(PreSeeRoleType);

            ShowCouldUpdateNumber();
        }

        if (PreSeeRoleType == HeroType.BHSon)
        {
            LastRoleBtn.SetActive(false);
        }

        // A backward step always leaves a later hero, so the next button is shown.
        NextRoleBtn.SetActive(true);

        SoundController.m_pIns.PlaySoundByName("ChangeRoles", false);

        //通知换装界面刷新列表
        SuitCharacterPanel.m_pInstance.SwitchRole(PreSeeRoleType);
    }
    
    //对活动事件
    public void Invoke_ActiveCharacter()
    {
        GameRunningData.m_pIns.ActiveHero(PreSeeRoleType);
    }

    

    //对解锁事件
    public void Invoke_UnlockCharacter()
    {
        // A hero with no price is sold only in his package, as the unlock window does.
        if (GameRunningData.m_pIns.ComputeUnlockNeed(PreSeeRoleType) == null)
        {
            // A hero with no computed price opens the IconFace package instead of an in-place
            // purchase.
            Invoke_OpenIconFacePackage();
        }
        else if (GameRunningData.m_pIns.UnlockHero(PreSeeRoleType))
        {
            // UnlockHero reports success as a bool. Only on success do the popup, the collection
            // record and the panel refresh run; a failed unlock changes nothing here.
            PopPackageLogic.m_pIns.HandRoleSucesss(PreSeeRoleType);
            CollectInfoManager.instance.UnlockRole(PreSeeRoleType);
            ShowUnlockPanel(PreSeeRoleType);
            showCurHeroModel();
        }
    }

    /// <summary>
    /// 发起解锁角色
    /// </summary>
    public void HandUnlockHero()
    {
        //角色到了第三级 并且它的最后一套服装没有被解锁 就触发提示UnlockNewRolePop
        if (PreSeeRoleType != HeroType.IronFaceMan
            && Singleton<ChangeSuitManager>.Instance.GetRoleSuitNumber(PreSeeRoleType) == 2
            && !Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(PreSeeRoleType, 2))
        {
            // The suit pop appears only when the hero is not IronFaceMan, has exactly two as its
            // suit number, and has suit index 2 locked. Every other case opens the unlock window
            // for the previewed hero.
            SuitCharacterPanel.m_pInstance.ShowUnlockNewRolePop(PreSeeRoleType);
        }
        else
        {
            //界脚本友好 解锁直跳界面 解锁界面上说明解锁方式
            UnLockCharacterWin.m_pInstance.OnEnter(PreSeeRoleType);
        }
    }
    /// <summary>
    /// 购买特殊技能角色
    /// </summary>
    public void BuyIconFaceSuccess()
    { 
        // The state is set to ACTIVE directly, not through UnlockHero.
        GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.IronFaceMan].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);

        PopPackageLogic.m_pIns.IconFaceMainPackage.SetActive(false);
        CollectInfoManager.instance.UnlockRole(HeroType.IronFaceMan);
        PopPackageLogic.m_pIns.unlockSuccessTipObj.HandRoleSucesss(HeroType.IronFaceMan, RolePropertyManager.m_pIns.GetRoleName(HeroType.IronFaceMan));

        SoundController.m_pIns.PlaySoundByName("LevelUp", false);

        RefreshUpdateAndUnlockState();

        // This stored 1 is the value that Start and ShowUnlockPanel read back into IconFaceBuy.
        LocalInfoLogic.m_pIns.SetInt("IconFaceHasBuy", 1);
        unlock_IconFace.SetActive(false);
        // If the purchase finishes while another panel is showing, the main panel's lock button is
        // refreshed; on this panel the hero is made active instead.
        if (UILogic.m_pIns.CurPanelName != UIEnum.PANEL_NAME.CHARACTER_PANEL)
        {
            MainPanelLogic.m_pIns.RefreshLockBtn();
        }
        else
        {
            GameRunningData.m_pIns.ActiveHero(HeroType.IronFaceMan);
        }
        // The new-year package, the time-limit button and its countdown are closed as well.
        PopPackageLogic.m_pIns.HideNewYearPackage();
        TimeLimitView.instance.IconFacePackageBtn_Obj.SetActive(false);
        TimeLimitActivityColdDown.instance.m_bIsCountDownOver = true;

    }


    public void AutoLockRoleSuccess(int _RoleType)
    {
        //对应角色解锁没有
        GameRunningData.m_pIns.LoadedHeroInfoMap[_RoleType].RoleRunningInfoObj.
            ChangeState(HERO_STATE.ACTIVE);
        GameRunningData.m_pIns.ActiveHero(_RoleType);

        PopPackageLogic.m_pIns.unlockSuccessTipObj.HandRoleSucesss(_RoleType,RolePropertyManager.m_pIns.GetRoleName(_RoleType));

        SoundController.m_pIns.PlaySoundByName("GetProp", false);

        ShowUnlockPanel(_RoleType);
    }
    /// <summary>
    /// 发车啊 去乐跑界面
    /// </summary>
    public void Invoke_StartGame()
    {
        //如果为解锁
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[PreSeeRoleType].RoleRunningInfoObj.HeroState == (int)HERO_STATE.UNACTIVE)
        {
            // A locked preview hero goes to the unlock flow and the game does not start.
            HandUnlockHero();
            return;
        }

        if (!ShowCurSuitBeforeStartGame)
        {
            //此阶段开始和下一阶段开始分别提升Q版皮肤试穿数量
            int index = Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(PreSeeRoleType);

            if (!Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(PreSeeRoleType, index))
            {
                // On the first press with a locked preview suit, the flag is set, the suit buy
                // offer opens, and the method returns. The next press finds the flag true, clears
                // it and starts anyway, so the offer appears once per attempt.
                ShowCurSuitBeforeStartGame = true;
                SuitCharacterPanel.m_pInstance.Invoke_CharacterPanelBuySuitBtn();
                return;
            }
        }
        else
        {
            ShowCurSuitBeforeStartGame = false;
        }


        // The sound is chosen for CurHeroType, which is not always the previewed hero.
        RoleRunLogic.m_pIns.PlayHeroSound(HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).GetSelectedSoundName());

        if (TutorialManager.m_pIns.m_Enable && TutorialDialogManager.m_pIns.FinishKeyNode() && ItemClassManager.m_pIns.ItemRunningObj.GetItemSurplusNumber(GameLogicNew.ItemLogic.ItemType.IBPlane) < 1)
        {
            // During the tutorial, once its key node is finished, a player with no IBPlane left is
            // given one.
            ItemClassManager.m_pIns.GetItem(GameLogicNew.ItemLogic.ItemType.IBPlane, 1, false);
        }

        // The item-begin panel is registered, run data is prepared and the panel is initialised,
        // all before it is brought in.
        UILogic.m_pIns.RegistPanel(UIEnum.PANEL_NAME.ITEMBEGIN_PANEL, "ItemBeginPanel");

        GameRunningData.m_pIns.RegistItemBegin();

        ItemBeginPanelLogic.m_pIns.InitShow();

        UILogic.m_pIns.BringIn(UIEnum.PANEL_NAME.ITEMBEGIN_PANEL);
        UILogic.m_pIns.PushPanel(UIEnum.PANEL_NAME.CHARACTER_PANEL);
        HideEffect();

        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    public void ShowCouldUpdateNumber()
    {
        //只得角色面板中心没有被解锁的技能数量
        int num = GameRunningData.m_pIns.GetCanUpgradeHeroSkillNum(PreSeeRoleType, GameLogicNew.RoleLogicNew.RolePropertyType.HP);
        // Only the HP property is counted. Zero or less hides the badge and clears its text.
        if (num <= 0)
        {
            couldUpdateNum.gameObject.SetActive(false);
            couldUpdateNum.SetText(string.Empty);
        }
        else
        {
            couldUpdateNum.gameObject.SetActive(true);
            couldUpdateNum.SetText(num);
        }
    }


    public void Invoke_AddCoin()
    {
        // Follows the same route as Invoke_Powerups, but opens on the gold option and plays no
        // button sound.
        UILogic.m_pIns.BringIn(UIEnum.PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(UIEnum.PANEL_NAME.CHARACTER_PANEL);
        HideEffect();

        //界面显示
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Gold);
    }

    public void Invoke_AddCandy()
    {
        // Same as Invoke_AddCoin, but opens on the candy option.
        UILogic.m_pIns.BringIn(UIEnum.PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(UIEnum.PANEL_NAME.CHARACTER_PANEL);
        HideEffect();

        //界面显示
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Candy);
    }


    public void PlayNowHeroSound(int _roleType, string _soundName)
    {
        RoleRunLogic.m_pIns.PlaySpecifyHeroSound(_roleType, _soundName);
    }

    /// <summary>
    /// 跳转问答
    /// </summary>
    public void Invoke_QuestionButton()
    {
        // The question panel and its data are registered, its state is set to REGULATION, and the
        // remaining chances are updated before it is brought in.
        UILogic.m_pIns.RegistPanel(UIEnum.PANEL_NAME.QUESTION_PANEL, "QuestionPanel");

        GameRunningData.m_pIns.RegistQuestion();
        QuestionPanelLogic.m_pIns.ChangeQuestionStateShow(QuestionConstStruct.QuestionState.REGULATION);

        //更新剩余
        QuestionPanelLogic.m_pIns.UpdateRemainChance();

        UILogic.m_pIns.BringIn(UIEnum.PANEL_NAME.QUESTION_PANEL);
        UILogic.m_pIns.PushPanel(UIEnum.PANEL_NAME.CHARACTER_PANEL);

        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    /// <summary>
    /// 亲子吧
    /// </summary>
    public void Invoke_ShowQinZi()
    {
        // Brings in the powerups panel without calling InitShow or choosing an option.
        UILogic.m_pIns.BringIn(UIEnum.PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(UIEnum.PANEL_NAME.CHARACTER_PANEL);

        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    /// <summary>
    /// 满级界面 消切换显示
    /// </summary>
    public void Invoke_FullLevelBtn()
    {
        // Toggles the stored per-hero flag between 1 and 0, and the wing, caption and full view
        // follow it. Only active heroes swap upgrade and one-click-max; locked heroes keep their
        // buttons.
        if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0) == 1)
        {
            if (GameRunningData.m_pIns.LoadedHeroInfoMap[PreSeeRoleType].RoleRunningInfoObj.HeroState != (int)HERO_STATE.UNACTIVE)
            {
                button_Upgrade.SetActive(true);
                button_OneClickMax.SetActive(false);
            }
            LocalInfoLogic.m_pIns.SetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0);
            CharacterManager.m_pIns.HideHeroWing();
            //上标记 又设置一次按钮值 只会触发一次音效

            FullTxt.spriteName = "Text_Full level";
            fullBtn.normalSprite = "Text_Full level";

            //调用原先的位置
            CharacterManager.m_pIns.ResetFullSee();
        }
        else
        {
            if (GameRunningData.m_pIns.LoadedHeroInfoMap[PreSeeRoleType].RoleRunningInfoObj.HeroState != (int)HERO_STATE.UNACTIVE)
            {
                button_Upgrade.SetActive(false);
                button_OneClickMax.SetActive(true);
            }

            LocalInfoLogic.m_pIns.SetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 1);

            CharacterManager.m_pIns.ShowHeroWing();

            //按钮整体变化
            FullTxt.spriteName = "Text_Quxiao";
            fullBtn.normalSprite = "Text_Quxiao";

            RoleModel.m_pIns.ShowSpecialEffect();
            CharacterManager.m_pIns.ShowFullSee();
        }

    }

    /// <summary>
    /// 满角色按钮
    /// </summary>
    public void UpdateAllHeroBtn()
    {
        // The all-hero button stays visible until IsAllHeroUnlcok returns true.
        AllHeroBtn.SetActive(!GameRunningData.m_pIns.IsAllHeroUnlcok());
    }
    public void Invoke_EnterRank()
    {
        // The rank panel and the lantern shop cannot be entered while the tutorial is on.
        if (TutorialManager.m_pIns.m_Enable) { return; };
        UILogic.m_pIns.RegistPanel(UIEnum.PANEL_NAME.RANK_PANEL, "RankPanel");
        UILogic.m_pIns.BringIn(UIEnum.PANEL_NAME.RANK_PANEL);
        UILogic.m_pIns.PushPanel(UIEnum.PANEL_NAME.CHARACTER_PANEL);
        RankPanelLogic.m_pIns.EnterRankPanel(true);
        HideEffect();

        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    public void Invoke_EnterLanternShop()
    {
        if (TutorialManager.m_pIns.m_Enable) { return; };
        UILogic.m_pIns.RegistPanel(UIEnum.PANEL_NAME.LANTERNSHOPPANEL, "LanternShopPanel");
        UILogic.m_pIns.BringIn(UIEnum.PANEL_NAME.LANTERNSHOPPANEL);
        UILogic.m_pIns.PushPanel(UIEnum.PANEL_NAME.CHARACTER_PANEL);

        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    int HaveBuySpecialOfferPackage
    {
        get
        {
            // With no PopPackageLogic instance, the stored purchase flag is read instead.
            if (PopPackageLogic.m_pIns == null)
            {
                return LocalInfoLogic.m_pIns.GetInt("HaveBuySpecialOfferPackage", 0);
            }
            return PopPackageLogic.m_pIns.haveBuySpecialOfferPackage;
        }
    }

    void OnEnable()
    {

        RoleModel.m_pIns.ActiveState = true;
        UpdateAllHeroBtn();

        // 显示可能可升级的数量
        ShowCouldUpdateNumber();

        onCouldUpgradeNumChangeHandler(Singleton<PowerupLogic>.Instance.CouldUpgradeItemNumbers);

        // A stored 1 hides the special offer button, and nothing in this panel shows it again.
        if (HaveBuySpecialOfferPackage == 1)
        {
            SpecialOfferBtn.SetActive(false);
        }

        Debug.Log("random insAdv:" + GameUIController.baoliAdv);
        //刚进角色界面
        if (once)
        {
            // The interstitial request runs only from the second enable on; the first enable just
            // sets once.
            ADStrategy.m_pIns.Invoke_ShowChaping(GameUIController.baoliAdv, 5);
        }
        once = true;
    }

    void OnDisable()
    {

        RoleModel.m_pIns.ActiveState = false;
    }

    public void RefeshExChangeNum()
    {
        // Counts the rewards that can be exchanged: clothes entries whose LanternNeed, and gift
        // entries whose Key, is not more than the lantern count, skipping any whose "Clothes"+i or
        // "Gifts"+i flag is 1. For example, 30 lanterns with clothes needs of 10, 20 and 40 and
        // Clothes0 set counts one.
        m_nCanExchangeTypeNum = 0;
        int LanternNum = (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemContainerShell.ItemStructs.StudyItemType.LANTERN].ItemCount;
        for (int i = 0; i < Singleton<LanternLogic>.Instance.RoleClothesMap.Count; i++)
        {
            if (LanternNum >= Singleton<LanternLogic>.Instance.RoleClothesMap[i].LanternNeed)
            {
                if (LocalInfoLogic.m_pIns.GetInt("Clothes" + i, 0) == 1) { continue; }
                m_nCanExchangeTypeNum = m_nCanExchangeTypeNum + 1;
            }
        }
        for (int i = 0; i < Singleton<LanternLogic>.Instance.LanternGiftMap.Count; i++)
        {
            if (LanternNum >= Singleton<LanternLogic>.Instance.LanternGiftMap[i].Key)
            {
                if (LocalInfoLogic.m_pIns.GetInt("Gifts" + i, 0) == 1) { continue; }
                m_nCanExchangeTypeNum = m_nCanExchangeTypeNum + 1;
            }
        }
        // The badge is hidden at zero, but its text is set in every case.
        CanExchangeTypeNumText.gameObject.SetActive(m_nCanExchangeTypeNum == 0 ? false : true);
        CanExchangeTypeNumText.SetText(m_nCanExchangeTypeNum);
    }

    private void onCouldUpgradeNumChangeHandler(int _num)
    {
        // Only exactly 0 hides the badge; any other value is shown.
        if (_num==0)
        {
            couldUpgradeNumTxt.gameObject.SetActive(false);
        }
       else
        {
            couldUpgradeNumTxt.gameObject.SetActive(true);
            couldUpgradeNumTxt.SetText(_num);
        }
    }

   /// <summary>
   /// These handlers only forward to PopPackageLogic's package popups.
   /// </summary>
   public void ShowIconFacePackage()
    {
        PopPackageLogic.m_pIns.ShowIconFacePackage();
    }

    public void Invoke_Return()
    {
        // Returns to the panel that BringLastPanelIn reports as last.
        UILogic.m_pIns.BringLastPanelIn();
    }

    public void ShowSpecialOfferPackage()
    {
        PopPackageLogic.m_pIns.ShowSpecialOfferPackage(false);
    }

    public void ShowOverValuePackage()
    {
        PopPackageLogic.m_pIns.ShowOverValuePackage();
    }

    public void Invoke_OpenLimitActivityIntro()
    {
        PopPackageLogic.m_pIns.Invoke_OpenLimitActivityIntro();
    }
    public void Invoke_OpenIconFacePackage()
    {
        PopPackageLogic.m_pIns.Invoke_OpenIconFacePackage();
    }

    public void OpenAllHeroPackage()
    {
        PopPackageLogic.m_pIns.OpenAllHeroPackage();
    }
    
    /// <summary>
    /// 调用一键升级所有能力的礼包
    /// </summary>
    public void Invoke_UpgradeAllByOneClick()
    {
        SoundController.m_pIns.PlaySoundByName("Button", false);

        // During the tutorial the purchase is blocked while a forced role upgrade or forced
        // powerup step is active. The button sound has already played by this point.
        if (TutorialManager.m_pIns.m_Enable) { if (Singleton<PowerupLogic>.Instance.IsForceUpgradeRole || Singleton<PowerupLogic>.Instance.IsForcePowerup) { return; } };

        // Requests the Item15 purchase with no callbacks passed from here.
        PayManager.m_pIns.callPluginPurchase(PayType.Item15, null, null);
    }
}
