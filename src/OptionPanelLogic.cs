/*
 * Drives the options panel, which has a settings view and an about view. It binds the music, sound
 * and tutorial toggles to the shared game config. Awake applies the stored config and registers
 * callbacks, so config changes reach AudioManager, TutorialManager and the toggle icons. Each time
 * the panel is enabled it refreshes the account block, the redeem button and, on the Tencent
 * channel, the cached login platform. Logout and restore results are passed to the Android plugin
 * and to a lazily registered restore tip.
 */
using UnityEngine;

public class OptionPanelLogic : BaseWin
{
    /// <summary>
    /// Points at the most recently awakened panel so other scripts can reach it without a
    /// reference.
    /// </summary>
    public static OptionPanelLogic m_pIns = null;
    public GameObject SystemSettings_Obj;
    public GameObject About_Obj;
    public GameObject AboutEgame_Obj;
    public UILabel nomalAboutVer_Lal;
    public UILabel EGameAboutVer_Lal;
    /// <summary>
    /// Label color for a toggle that is on; disActiveColor below is the color for off.
    /// </summary>
    private Color activeColor = new Color(19f / 255f, 118f / 255f, 86f / 255f);
    private Color disActiveColor = new Color(93f / 255f, 168f / 255f, 176f / 255f);
    [SerializeField]
    private UISprite BG;
    [SerializeField]
    private GameObject RestoreBtn;

    public GameObject MusicOn;
    public GameObject SoundOn;
    public GameObject TutorialOn;

    public UILabel text_Sound;
    public UILabel text_Music;
    public UILabel text_Tutorial;

    public GameObject UserInfoObj;
    public Transform DescObj;
    public UILabel UserName;
    public UILabel UserID;

    [SerializeField]
    private GameObject redeemBtn;

    /// <summary>
    /// Cleared when a restore result arrives in OnRestoreFinished.
    /// </summary>
    private bool mIsRestoring;

    private RestoreTip _restoreTipObj;

    /// <summary>
    /// Login platform code read from the Android plugin. It stays -1 until refreshYSDK stores a
    /// value, and Invoke_LoginOut does nothing while it is -1.
    /// </summary>
    private int tPlatform = -1;

    private void Awake()
    {
        m_pIns = this;

        // Text colors start fixed here, whatever the stored states are. Only the Invoke_Enable*
        // handlers change them afterwards.
        text_Sound.color = activeColor;
        text_Music.color = activeColor;
        text_Tutorial.color = disActiveColor;

        UIBackgroundFit.AdaptiveBG(BG);

        RestoreBtn.SetActive(false);

        // Pushes the current music, sound and tutorial states into the audio, tutorial and icon
        // objects, and hooks the config's change callbacks to this panel.
        BindGameConfigSetting(GameRunningData.m_pIns.GameConfigInfo);
    }

    public void SomeInit()
    {
        // Returns to the settings view. Invoke_About hides the settings view, and Invoke_CloseAout
        // calls this to undo that.
        SystemSettings_Obj.SetActive(true);
        About_Obj.SetActive(false);
        AboutEgame_Obj.SetActive(false);
    }

    public void Invoke_About()
    {
        SystemSettings_Obj.SetActive(false);

        // Fallback version text. It is replaced only on the PC_THREENET pay channel, where the pay
        // object supplies the version name.
        string tempv = "V1.7";
        if (ALBERIXManager.sharedInstance.payChannel == PAY_CHANNEL.PC_THREENET)
        {
            PayThreeNet tPay = (PayThreeNet)ALBERIXManager.sharedInstance.payInfo;
            tempv = "V" + tPay.GetVersionName();

            // On this flag the plain about page is always used, and the checks below are skipped.
            if (GameRunningData.m_pIns.IsDegnjiChannal)
            {
                About_Obj.SetActive(true);
                nomalAboutVer_Lal.SetText(tempv);
            }
            else
            {
                if (ALBERIXManager.sharedInstance.MobileType == MOBILE_CHANNEL.BLACKSHARK
                   || GameRunningData.m_pIns.m_bIsAloneEgame)
                {
                    AboutEgame_Obj.SetActive(true);
                    EGameAboutVer_Lal.SetText(tempv);
                }
                else
                {
                    About_Obj.SetActive(true);
                    nomalAboutVer_Lal.SetText(tempv);
                }

                // A Gamebase build overrides the choice just made, hiding the alternate page and
                // forcing the plain page.
                if (GameRunningData.m_pIns.m_bIsGamebaseVer)
                {
                    AboutEgame_Obj.SetActive(false);

                    About_Obj.SetActive(true);
                    nomalAboutVer_Lal.SetText(tempv);
                }               
            }
        }
        else
        {
            About_Obj.SetActive(true);
            nomalAboutVer_Lal.SetText(tempv);
        }

        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    public void Invoke_LoginOut()
    { 
        SoundController.m_pIns.PlaySoundByName("Button", false);

        // With no platform known, such as on non-Tencent channels where refreshYSDK never runs,
        // the plugin is not asked to log out.
        if (tPlatform == -1)
            return;

        if (Singleton<AndroidManager>.Instance.CurAndroidObj.Content != null)
        {
            Debug.LogError("Invoke_LoginOut!!");
            Singleton<AndroidManager>.Instance.CurAndroidObj.Content.Call("letUserLogout");
        }
    }

    private int getLoginState()
    {
        if (Singleton<AndroidManager>.Instance.CurAndroidObj.Content != null)
        {
            Debug.LogError("GetLoginState!!");
            // The plugin reports the platform as an int. The codes are listed below, and any other
            // value is treated as not logged in.
            int platform = Singleton<AndroidManager>.Instance.CurAndroidObj.Content.Call<int>("GetLoginPlatform");

            /*
             *  QQ = 1,
                WX = 2,
                GUEST = 7,
             * */

            return platform;
        }

        // Returned when there is no Android content object, which matches the not-logged-in value
        // used by the callers.
        return -1;
    }

    public void InitYSDKBtn()
    {
        if (UILogic.m_pIns.isTencentChannel)
            refreshYSDK();
    }

    void refreshYSDK()
    {
        // Updates the field that Invoke_LoginOut checks before calling the plugin.
        tPlatform = this.getLoginState();

        Debug.LogError("----------------tPlatform：" + tPlatform);

        string temps = string.Empty;
        // Maps the code to a status text. Both -1 and any unlisted code give the not-logged-in
        // text.
        switch (this.tPlatform)
        {
            case -1:
                temps = "未登录";
                break;
            case 1:
                temps = "QQ登录中";
                break;
            case 2:
                temps = "微信登录中";
                break;
                case 7:
                temps = "游客登录中";
                break;
            default:
                temps = "未登录";
                break;
        }
    }

    public void Invoke_CloseAout()
    {
        SomeInit();
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    public void Invoke_SetColorFalse()
    {
        text_Sound.color = disActiveColor;
        text_Music.color = disActiveColor;
        text_Tutorial.color = disActiveColor;
    }

    public void Invoke_EnableMusic()
    {
        // Flips the stored music state and sets the label color to match the new state. The
        // play-button click sound runs whether the state went on or off.
        if (GameRunningData.m_pIns.GameConfigInfo.MusicState)
        {
            text_Music.color = disActiveColor;
            GameRunningData.m_pIns.GameConfigInfo.SetMusicState(false);
        }
        else
        {
            text_Music.color = activeColor;
            GameRunningData.m_pIns.GameConfigInfo.SetMusicState(true);
        }

        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    public void Invoke_EnableSound()
    {
        if (GameRunningData.m_pIns.GameConfigInfo.SoundState)
        {
            text_Sound.color = disActiveColor;
            GameRunningData.m_pIns.GameConfigInfo.SetSoundState(false);
        }
        else
        {
            text_Sound.color = activeColor;
            GameRunningData.m_pIns.GameConfigInfo.SetSoundState(true);
        }

        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    public void Invoke_EnableTutorial()
    {
        if (GameRunningData.m_pIns.GameConfigInfo.TutorialState)
        {
            text_Tutorial.color = disActiveColor;
            GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(false);
        }
        else
        {
            text_Tutorial.color = activeColor;
            GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(true);
        }

        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    private void updateUserInfo()
    {
        if (UserAccount.Instance.IsRegisted)
        {
            UserInfoObj.SetActive(true);
            // A registered user's info block takes up space, so the description sits at y=94.
            // Without it, the description drops to y=52.
            DescObj.localPosition = new Vector3(0, 94, 0);

            UserID.SetText(UserAccount.Instance.UID);
            UserName.SetText(UserAccount.Instance.UName);
        }
        else
        {
            UserInfoObj.SetActive(false);
            DescObj.localPosition = new Vector3(0, 52, 0);
        }
    }

    private void OnEnable()
    {
        // These run on every enable, so the panel reflects account, tutorial and login changes
        // made while it was hidden.
        updateUserInfo();
        initRedeemBtn();
        InitYSDKBtn();
    }

    private void OnDisable()
    { 
        
    }

    public void BindGameConfigSetting(SimpleGameConfigBase _gameConfigInfo)
    {
        setMusicState(_gameConfigInfo.MusicState);
        setSoundState(_gameConfigInfo.SoundState);
        setTutorialState(_gameConfigInfo.TutorialState);

        // Assigned with =, so these lambdas become this config object's handlers and keep this
        // panel in sync whenever the state changes elsewhere.
        _gameConfigInfo.OnMusicStateChange = (bool _musicState) => { setMusicState(_musicState); };
        _gameConfigInfo.OnSoundStateChange = (bool _soundState) => { setSoundState(_soundState); };
        _gameConfigInfo.OnTutorialStateChange = (bool _tutorialState) => { setTutorialState(_tutorialState); };
    }

    private void setMusicState(bool _musicState)
    {
        // Music on means a volume of 0.35, not full volume. Off means 0.
        AudioManager.m_pIns.UpdateMusicVolume(_musicState ? 0.35f : 0);
        MusicOn.SetActive(_musicState);
    }
    private void setSoundState(bool _soundState)
    {
        // Sound effects use full volume 1 when on and 0 when off.
        AudioManager.m_pIns.UpdateSoundVolume(_soundState ? 1 : 0);
        SoundOn.SetActive(_soundState);
    }
    private void setTutorialState(bool _tutorialState)
    {
        TutorialManager.m_pIns.m_Enable = _tutorialState;
        TutorialOn.SetActive(_tutorialState);
    }

    public void Invoke_BringInLastPanel()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }
    
    public void Invoke_OpenRedeemPanel()
    {
        PopPackageLogic.m_pIns.Invoke_OpenRedeemPanel();
    }

    private void initRedeemBtn()
    {
        // The condition is true when no TutorialManager exists, or when the tutorial is enabled
        // and its key node is unfinished. FinishKeyNode is only called in the second case.
        bool tIsOpen = (null == TutorialManager.m_pIns)
                    || (TutorialManager.m_pIns.m_Enable && !TutorialDialogManager.m_pIns.FinishKeyNode());
        // The redeem button is shown only when a TutorialManager exists and either the tutorial is
        // off or the key node is finished.
        redeemBtn.SetActive(!tIsOpen);
    }



    private RestoreTip restoreTipObj
    {
        get
        {
            // The tip is registered with PopPackageLogic on first use and then cached, so later
            // restore results reuse the same instance.
            if (null == _restoreTipObj)
            {
                _restoreTipObj = PopPackageLogic.m_pIns.RegistTip<RestoreTip>("RestoreTip");
            }
            return _restoreTipObj;
        } 
    }

    public void Inovke_RestoreBtn()
    {
    }

    public void OnRestoreFinished(bool _success)
    {
        // A success shows the tip only when PayManager reports that every item was restored. A
        // success with items still pending shows nothing, and a failure shows the failure form of
        // the tip.
        mIsRestoring = false;

        if (_success)
        {
            if (PayManager.m_pIns.IsAllItemsRestored())
            {
                restoreTipObj.Show(true, true);
            }
        }
        else
        {
            restoreTipObj.Show(true, false);
        }
    }
}
