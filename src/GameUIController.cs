/*
 * Runs one game session: it resets and restarts the many singleton systems, starts and unpauses
 * play, routes a death to a tutorial revive, a resurrection prompt or a PK end screen, and revives
 * the hero. A run goes through _invoke_StartGame (rebuilt and left paused), then RealStartGame
 * (unpaused), then EnterDeath, and then either Revive or RealDeath, which submits the results. The
 * pause flag reaches the speed and roadside-monster managers only through PauseGame. The class
 * also listens for ServerControl events and stores the server's share, ad and update flags from
 * them. When the server reports a newer version, it offers an update prompt.
 */
using UnityEngine;
using GameLogicNew.RoleLogicNew;
using GameLogicNew.ItemLogic;
using GameLogicNew.ChipLogic;
public class GameUIController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one that other code reaches.
    /// </summary>
    public static GameUIController m_pIns;
    /// <summary>
    /// These defaults hold until OnGetServerControlSuccess overwrites both from the server info.
    /// </summary>
    public static string realName = "-1";
    public static int realYouke = -1;
    /// <summary>
    /// EnterDeath records this in PK mode, and pkGameOverTip reads it to choose the end screen.
    /// </summary>
    public PKEND_TYPE CurPKGameEndType = PKEND_TYPE.PlayerDeath;
    private bool _PauseGame = false;
    public string url = string.Empty;
    public Transform DoorEffectRoot;
    [HideInInspector]
    public bool haveShowResurrect = false;
    [HideInInspector]
    public bool enableGameWin = true;
    [HideInInspector]
    public string curPayChannel = string.Empty;

    public bool IsTutorialRevive = false;

    [HideInInspector]
    public bool enableShare;
    [HideInInspector]
    public bool enableVideo;
    [HideInInspector]
    public bool enable_IAP_tip; //是否开启充值提示

    public static int baoliAdv;
    public static int startAdv;

    /// <summary>
    /// The setter first passes the new state to the roadside monster manager, when one exists, and
    /// then stores it. Only PauseGame sets it, and PauseGame also pauses SpeedManager.
    /// </summary>
    public bool m_PauseGame
    {
        get { return _PauseGame; }
        private set
        {
            if (RoadSideMonsterManager.m_pIns != null)
            {
                RoadSideMonsterManager.m_pIns.Pause(value);
            }
            _PauseGame = value;
        }
    }
    private NewVersionTip _newVersionTipObj;
    void Awake()
    {
        m_pIns = this;
        Screen.sleepTimeout = 0;
        Input.multiTouchEnabled = false;
    }
    void Start()
    {
        UpdateGameNumberDisplay();
    }

    // Update is called once per frame
    void Update()
    {
        // computeScore submits nothing when passed false, so this per-frame call only runs its
        // tutorial check. Results are submitted once, from RealDeath.
        if(!m_PauseGame )
            computeScore(false);
    }

    public void PauseGame(bool bPause)
    {
        m_PauseGame = bPause;
        SpeedManager.m_pIns.Pause(m_PauseGame);
    }

    /// <summary>
    /// Puts every system back to its initial state and leaves the game paused with no roads built.
    /// RestartGame differs: it also builds the first road and calls GameStart.
    /// </summary>
    public void ResetGame()
    {
        CountDownLogic.m_pIns.Reset();
        MainPanelLogic.m_pIns.SuperReviveFlag = false;
        RoleRunLogic.m_pIns.SetEnableSorbCoin(false);      
        SceneStartObj.m_pIns.DestoryStartCoins();
        FlyControl.m_pIns.Init();                                                          
        RoleControl.m_pIns.Reset();
        SpeedManager.m_pIns.Reset(true);
        InitTips();
        PauseGame(true);
        SceneBuilder.m_pIns.ClearAllRoads();
        if(TutorialManager.m_pIns.m_Enable)
        {
            TutorialManager.m_pIns.ResetAllTutorial();
        }
        DeathControl.m_pIns.Reset();
 
        TouchScreenInput.m_pIns.Reset();
        SceneStartObj.m_pIns.SetActive(true);
        AudioManager.m_pIns.SetPause(false);
   
        CameraFocus.m_pIns.ResetToInit();
        SwitchRoleTextureLogic.m_pIns.Reset();
        BossViewLogic.m_pIns.HideHP();
        if (MudTrpLogic.m_pIns != null)
        {
            MudTrpLogic.m_pIns.ResetMud();
        }
    }

    /// <summary>
    /// Rebuilds a fresh run. ClearAllRoads must come before CreateFirstRoad so the run starts from
    /// a single first road. The game stays paused here until RealStartGame unpauses it, and
    /// _useBeginItem is passed on to RoleRunLogic.GameStart.
    /// </summary>
    void RestartGame(bool _useBeginItem = true)
    {
        SceneStartObj.m_pIns.DestoryStartCoins();
        FinishPanelLogic.m_pIns.HidBuffObj();
        FlyControl.m_pIns.Init();
        RoleControl.m_pIns.Reset();
        SpeedManager.m_pIns.Reset(true);
        InitTips();
        MainPanelLogic.m_pIns.SumDeltaScore = 0;
        MainPanelLogic.m_pIns.InitItemBtn();

        FinishPanelLogic.m_pIns.Reset();
        PauseGame(true);
        SceneBuilder.m_pIns.ClearAllRoads();
        TutorialManager.m_pIns.ShowFreePackageState = true;
        if(TutorialManager.m_pIns.m_Enable)
        {
            TutorialManager.m_pIns.ResetAllTutorial();
        }
        SceneBuilder.m_pIns.CreateFirstRoad();
        DeathControl.m_pIns.Reset();
        TouchScreenInput.m_pIns.m_bStart = true;
        SceneStartObj.m_pIns.SetActive(true);
        AudioManager.m_pIns.SetPause(false);
        RoleRunLogic.m_pIns.GameStart(_useBeginItem);

        RoadSideMonsterManager.m_pIns.Reset();

        GameRunningData.m_pIns.CollectionManager.RunningCollectionMap.Clear();
    }

    /// <summary>
    /// With _useBeginItem set, this calls GameRealStart(true). The begin camera animation plays
    /// only when the hero is not on the paper plane.
    /// </summary>
    void CameraSet(bool _useBeginItem)
    {
        if (_useBeginItem)
        {
            RoleRunLogic.m_pIns.GameRealStart(true);
        }

        if (!RoleRunLogic.m_pIns.IBPaperPlane)
        {
            CameraFocus.m_pIns.StartAnim_Begin();
        }
    }

    /// <summary>
    /// Entry point for starting or replaying a run. The hero's appear sound plays unless the
    /// tutorial is on and its key node is not yet finished. The game is rebuilt paused, so
    /// RealStartGame must follow to unpause it.
    /// </summary>
    public void _invoke_StartGame()
    {
        if(!TutorialManager.m_pIns.m_Enable || (TutorialManager.m_pIns.m_Enable && TutorialDialogManager.m_pIns.FinishKeyNode()))
        {
            RoleRunLogic.m_pIns.PlayHeroSound(HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).GetAppearSoundName());
        }
        ChestMonsterLogicManager.m_pIns.SomeInit();
        RestartGame();
        RoleControl.m_pIns.PlayStartPaperAnim();
        // The Panda suit effect grants one IBPlane item only in normal mode, never in PK, QinZi or
        // rank mode.
        if(GameRunningData.m_pIns.UseSuitSpecialEff(RoleLogicNew.HeroType.Panada,2) && 
           !PKRunningLogic.m_pIns.BeInPKModel && !QinZiLogic.m_pIns.IsInQinZiMode && !Singleton<PrixLogic>.Instance.IsInRankModel)
        {
            ItemClassManager.m_pIns.GetItem(ItemLogic.ItemType.IBPlane, 1, false);
        }
        // Fly state is on when at least one IBPlane remains, whether it came from this grant or
        // was already held.
        CameraFocus.m_pIns.SetFlyState(ItemClassManager.m_pIns.GetItemSurplusNumber(ItemLogic.ItemType.IBPlane) > 0);
        // PK mode plays track 3 at volume 0.6; every other mode plays track 2 at 0.35.
        if (PKRunningLogic.m_pIns.BeInPKModel)
        {
            MusicController.m_pIns.PlayMusicByIndex(3);
            GameRunningData.m_pIns.UpdateMusicVolume(0.6f);
        }
        else
        {
            MusicController.m_pIns.PlayMusicByIndex(2);
            GameRunningData.m_pIns.UpdateMusicVolume(0.35f);
        }
      
        // Bosses are set up in a tutorial whose key node is finished, or outside the tutorial when
        // not in PK. In PK, and in a tutorial before its key node, the boss icons are hidden
        // instead.
        if(TutorialManager.m_pIns.m_Enable && TutorialDialogManager.m_pIns.FinishKeyNode())
        {
            BossLogicManager.m_pIns.Init();
        }
        else if (!TutorialManager.m_pIns.m_Enable)
        {
            if (PKRunningLogic.m_pIns.BeInPKModel)
            {
                BossViewLogic.m_pIns.HideAllBossIcon();
            }
            else
            {
                BossLogicManager.m_pIns.Init();
            }
        }
        else
        {
            BossViewLogic.m_pIns.HideAllBossIcon();
        }

        if(TutorialManager.m_pIns.m_Enable)
        {
            TutorialDialogManager.m_pIns.LoadTutorialInfo();
        }
        // This runs whether or not the tutorial is enabled.
        TutorialManager.m_pIns.StartTutorial();
    }

    public void RealStartGame()
    {
        CameraSet(true);
        CountDownLogic.m_pIns.Init();
        PauseGame(false);
    }

    public void _invoke_ReplayGame()
    {
        _invoke_StartGame();
    }

    /// <summary>
    /// With SubmitToRecord true, this records the run's statistics and saves the collections
    /// locally. Then, for each StudyItemType that is a role chip, it asks GameRunningData to unlock
    /// every hero linked to that chip. Nothing happens while the tutorial is on.
    /// </summary>
    void computeScore(bool SubmitToRecord)
    {
        if( TutorialManager.m_pIns.m_Enable )
        {
            return;
        }
        if (SubmitToRecord)
        {
            RoleRunLogic.m_pIns.UpdateCurStatisticsInfo();
            GameRunningData.m_pIns.CollectionManager.SumbitAndSave2Local();
            // The loop walks the enum by name and converts each name back, so every declared
            // StudyItemType value is visited once.
            string[] names = System.Enum.GetNames(typeof (StudyItemType));
            for (int i = 0; i < names.Length; i++ )
            {
                StudyItemType itemType = ExMethod.Convert2EnumType<StudyItemType>(names[i]);
                if (itemType.IsRoleChip())
                {
                    var heroTypes = ChipManager.m_pIns.ConfigInfo.GetHeroTypeByChipType(itemType);
                    for (int j = 0; j < heroTypes.Count; j++)
                    {
                        GameRunningData.m_pIns.UnlockHeroByChips(itemType,heroTypes[j]);
                    }
                }
            }
            
        }
    }

    /// <summary>
    /// EnterDeath invokes this in tutorial mode. In the boss tutorial, once the dialog is past the
    /// node after the boss node, play pauses and dialog 20 plays instead of a revive; with
    /// TutorialBossNode 5, index 7 takes this branch. At index 6 or earlier, once the key node is
    /// done, the hero just revives. In all other cases the hero revives and HERO_DIE is sent to the
    /// tutorial manager.
    /// </summary>
    public void TutorialRevive()
    {
        if(TutorialManager.m_pIns.IsBossTutorial() && TutorialDialogManager.m_pIns.DialogIndex > (TutorialDialogManager.m_pIns.TutorialBossNode + 1))
        {
            PauseGame(true);
            TutorialDialogManager.m_pIns.TutorialDialogLogicNew(20);

            SoundPlayerController.m_pIns.PlaySoundByName("MeiXian_", "Make persistent efforts");
        }
        else if (TutorialManager.m_pIns.IsBossTutorial() && TutorialDialogManager.m_pIns.FinishKeyNode() && TutorialDialogManager.m_pIns.DialogIndex <= (TutorialDialogManager.m_pIns.TutorialBossNode + 1))
        {
            Revive();
        }
        else
        {
            Revive();
            TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.HERO_DIE);
        }
    }

    /// <summary>
    /// Returns true only while the stored count is 0. That 0 becomes 1, the dialog and sound play,
    /// and 1 is saved. Later calls read 1, reach 2, save nothing and return false.
    /// </summary>
    private bool showTutorialRevive()
    {
        int count = LocalInfoLogic.m_pIns.GetInt("ReviveCount4Tutorial", 0);
        if ((++count) == 1)
        {
            Debug.LogError("暂停游戏，弹出提示面板，并激活围裙妈妈的对话框教学");
            PKTutorialDialogManager.m_pIns.TutorialDialogLogic(3, null);
            SoundPlayerController.m_pIns.PlaySoundByName("Mum_", "Full blood");
            LocalInfoLogic.m_pIns.SetInt("ReviveCount4Tutorial", count);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Invoke finds methods by name, so renaming TutorialRevive or ShowResurrectTip breaks these
    /// delayed calls with no compile error. The delay is 0.7 s for the tutorial and for a PK player
    /// death, and 0.8 s in normal mode. Any other PK end type shows the game-over screen at once.
    /// </summary>
    public void EnterDeath(DEATH_TYPE inDeathType,PKEND_TYPE _pkEndType = PKEND_TYPE.PlayerDeath)
    {      
        if (TutorialManager.m_pIns.m_Enable)
        {
            Invoke("TutorialRevive", 0.7f);
        }
        else
        {
            if (PKRunningLogic.m_pIns.BeInPKModel)
            {
                NPCViewLogic.m_pIns.HideHP();
                
                CurPKGameEndType = _pkEndType;

                if (_pkEndType == PKEND_TYPE.PlayerDeath)
                {
                    Invoke("ShowResurrectTip", 0.7f);
                }
                else
                {
                    pkGameOverTip();
                }
            }
            else
            {
                Invoke("ShowResurrectTip", 0.8f);
            }
        }
      
    }

    /// <summary>
    /// Pauses first. When the one-time tutorial revive dialog shows, the resurrection panel and the
    /// failure sounds are skipped.
    /// </summary>
    public void ShowResurrectTip()
    {
        PauseGame(true);
        if (!showTutorialRevive())
        {
            MainPanelLogic.m_pIns.ShowResurrectTipReal();
            if (!PKRunningLogic.m_pIns.BeInPKModel)
            {
                // Integer Random.Range excludes its upper bound, so idx is 1 or 2, which gives
                // "Failure1" or "Failure2".
                int idx = Random.Range(1, 3);
                RoleRunLogic.m_pIns.PlayHeroSound("Failure" + idx);
            }
            else
            {
                SoundController.m_pIns.PlaySoundByName("PK_Lose", false);
            }
            SoundController.m_pIns.PlaySoundByName("Failure", false);
        }
    }

    /// <summary>
    /// Shows the same prompt as ShowResurrectTip, but without the one-time dialog check or the PK
    /// sound, and it also marks IsTutorialRevive.
    /// </summary>
    public void ShowTutorialResurrectTip()
    {
        IsTutorialRevive = true;
        PauseGame(true);
        MainPanelLogic.m_pIns.ShowResurrectTipReal();
        int idx = Random.Range(1, 3);
        RoleRunLogic.m_pIns.PlayHeroSound("Failure" + idx);
        SoundController.m_pIns.PlaySoundByName("Failure", false);
    }

    private void pkGameOverTip()
    {
        UILogic.m_pIns.GameEndOpenUI();
        PauseGame(true);
        MainPanelLogic.m_pIns.ShowPKGameOver(CurPKGameEndType);
    }
    /// <summary>
    /// Ends the run by opening the end-game UI and panel, then submits the results through
    /// computeScore(true).
    /// </summary>
    public void RealDeath()
    {
        UILogic.m_pIns.GameEndOpenUI();
        UILogic.m_pIns.EndGameOpenPanel();
        computeScore(true);
    }

    /// <summary>
    /// Restores the hero after a death, passing _rate on to RoleControl.Revive. The music returns
    /// to track 2 at 0.35 in every mode. The game is paused again just before the countdown starts.
    /// </summary>
    public void Revive(float _rate = 1)
    {
        if (PKRunningLogic.m_pIns.BeInPKModel)
        {
            PKProgressbar.m_pIns.UpdateRoleState(PKStatus.Revive);
        }
      
        MainPanelLogic.m_pIns.SuperReviveFlag = false;
        RoleRunLogic.m_pIns.SetEnableSorbCoin(false);  
        SoundController.m_pIns.PlaySoundByName("Revive", false);
        RoleControl.m_pIns.Revive(_rate);
        SpeedManager.m_pIns.SetEnable(true);
        CameraFocus.m_pIns.Reset();
        AudioManager.m_pIns.SetPause(false);
        MusicController.m_pIns.PlayMusicByIndex(2);
        GameRunningData.m_pIns.UpdateMusicVolume(0.35f);
        EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_REVIVE, RoleControl.m_pIns.transform.position, RoleControl.m_pIns.transform.rotation);
        PauseGame(true);
        CountDownLogic.m_pIns.CountDownStart();
        // Speed drops by REVIVE_REDUCE_SPEED at most once per revive, and only when it is above
        // REVIVE_TEST_SPEED.
        if (SpeedManager.m_pIns.speed > SpeedManager.REVIVE_TEST_SPEED)
        {
            SpeedManager.m_pIns.ChangeSpeed(-SpeedManager.REVIVE_REDUCE_SPEED);
        }
        ScoreMultipleLogic.m_pIns.ResetMultiply();
        RoleRunLogic.m_pIns.CurStatisticsInfo.ReviveCount++;
    }

    void InitTips()
    {
        MainPanelLogic.m_pIns.GameStart();
    }
    /// <summary>
    /// The length is truncated to a whole number. ProcDistanceTip returns -1 when no tip applies;
    /// otherwise its id is shown along with a sound.
    /// </summary>
    public void UpdateGameNumberDisplay()
    {
        int nLength = (int)RoleRunLogic.m_pIns.CurStatisticsInfo.Length;
        int id = RoleRunLogic.m_pIns.ProcDistanceTip(nLength);
        if (id != -1)
        {
            MainPanelLogic.m_pIns.ShowDistanceTips(id);
            SoundController.m_pIns.PlaySoundByName("GetProp", false);
        }
    }

    /// <summary>
    /// Does nothing during the tutorial or while the finish panel cannot be exited.
    /// </summary>
    public void _invoke_Share()
    {
        if (TutorialManager.m_pIns.m_Enable)
        {
            return;
        }
        if (!FinishPanelLogic.m_pIns.CouldExitFinishPanel)
        {
            return;
        }        
        FinishPanelLogic.m_pIns.ShareHighScorePanelShow();
    }

    public void _invoke_ShareWEIXIN()
    {
        // The explicit cast requires the pay SDK object to be a PayThreeNet; any other type throws
        // InvalidCastException before the click is recorded.
        PayThreeNet payInfo = (PayThreeNet)ALBERIXManager.sharedInstance.payInfo;
        payInfo.ShareWeixin();
        //记录点击信息
        CollectInfoManager.instance.ClickShareBtn();
    }

    public void _invoke_ShareWEIXIN_CIRCLE()
    {
        PayThreeNet payInfo = (PayThreeNet)ALBERIXManager.sharedInstance.payInfo;
        payInfo.ShareWeixinCIRCLE();
        //记录点击信息
        CollectInfoManager.instance.ClickShareBtn();
    }

    public void _invoke_ShareQZONE()
    {
        PayThreeNet payInfo = (PayThreeNet)ALBERIXManager.sharedInstance.payInfo;
        payInfo.ShareQQZone();
        //记录点击信息
        CollectInfoManager.instance.ClickShareBtn();
    }

    public void _invoke_ShareTENCENT_WEIBO()
    {
        PayThreeNet payInfo = (PayThreeNet)ALBERIXManager.sharedInstance.payInfo;
        payInfo.ShareTencentWB();
        //记录点击信息
        CollectInfoManager.instance.ClickShareBtn();
    }
    public void _invoke_ShareSINA()
    {
        PayThreeNet payInfo = (PayThreeNet)ALBERIXManager.sharedInstance.payInfo;
        payInfo.ShareSina();
        //记录点击信息
        CollectInfoManager.instance.ClickShareBtn();
    }

    void OnConnectionSuccess(string[] strs)
    {
    }

    void OnConnectionFailed(string[] strs)
    {
    }

    /// <summary>
    /// Returns true only when info is present, the pay channel is three-net and the server's
    /// version code is higher. For example, local 12 with server 13 gives true, while an equal or
    /// lower server code logs both values and gives false.
    /// </summary>
    private bool checkVersion(ServerInfo info)
    {
        //只有当渠道为3NET是走此判断
        if (info != null && ALBERIXManager.sharedInstance.payChannel == PAY_CHANNEL.PC_THREENET)
        {
            PayThreeNet payInfo = (PayThreeNet) ALBERIXManager.sharedInstance.payInfo;
            //获取当前版本
            int localVersionCode = payInfo.GetVersionCode();
            int serverVersionCode = info.versionCode;

            //如果服务器端的版本大于当前客户端版本，则进行更新
            if (localVersionCode < serverVersionCode)
            {
                return true;
            }
            MyDebug.LogError("CheckVerionSuccess: local=" + localVersionCode + ", server=" + serverVersionCode);
        }
        return false;
    }

    /// <summary>
    /// Registers the update tip on first use and reuses it afterwards.
    /// </summary>
    private NewVersionTip newVersionTipObj
    {
        get
        {
            if (null == _newVersionTipObj)
            {
                _newVersionTipObj = PopPackageLogic.m_pIns.RegistTip<NewVersionTip>("HaveNewVersionPanel");
            }
            return _newVersionTipObj;
        }
    }

    void OnGetServerControlSuccess(ServerInfo info)
    {
        url = info.downloadURL;
        // The update tip shows only when enableUpdate is exactly "1" and checkVersion finds a
        // newer build.
        if (info.enableUpdate == "1" && checkVersion(info))
        {
            newVersionTipObj.Show();
        }
        // Any value other than "0", including null, counts as enabled for both the share flag and
        // the game-win flag.
        enableShare = info.enableShare != "0";
        FinishPanelLogic.m_pIns.ShareCodeInit(info.enableShare);
        enableGameWin = (info.enableSecondIAPTip != "0");
        baoliAdv = info.enableAD;
        startAdv = info.enable_IAP_TIP;
        realName = info.realName;
        realYouke = info.enable_true_youke;
        ALBERIXManager.sharedInstance.GetRealName();

        PayThreeNet payInfo = ALBERIXManager.sharedInstance.payInfo as PayThreeNet;
        UILogic.m_pIns.ShowYKLoginBtn();
        // Only the three-net pay SDK takes a pay channel. PayChannel must parse as an int, or
        // int.Parse throws on this last step.
        if (payInfo != null) payInfo.SetPayChannelID(int.Parse(info.PayChannel));
    }

    void OnGetServerControlFailed()
    {

    }


    /// <summary>
    /// Each subscription to a static event is removed in OnDisable; without the removal, a disabled
    /// or destroyed controller would still receive the events.
    /// </summary>
    void OnEnable()
    {
        ServerControl.OnConnectionSuccess += OnConnectionSuccess;
        ServerControl.OnConnectionFailed += OnConnectionFailed;
        ServerControl.OnGetServerControlInfoSuccess += OnGetServerControlSuccess;
        ServerControl.OnGetServerControlInfoFailed += OnGetServerControlFailed;
    }
    void OnDisable()
    {
        ServerControl.OnConnectionSuccess -= OnConnectionSuccess;
        ServerControl.OnConnectionFailed -= OnConnectionFailed;
        ServerControl.OnGetServerControlInfoSuccess -= OnGetServerControlSuccess;
        ServerControl.OnGetServerControlInfoFailed -= OnGetServerControlFailed;
    }
}
