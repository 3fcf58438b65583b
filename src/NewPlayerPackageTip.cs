/*
 * New-player gift popup. Awake stores the instance in the static intence field.
 * NewPlayerPackageGet[0] is the unclaimed view and [1] the claimed view. Claiming adds gold (5000,
 * or 10000 when showvideo is set) and switches to the claimed view; closing switches back, passes
 * 14 to TutorialDialogManager and plays sounds.
 */
using UnityEngine;

public class NewPlayerPackageTip : MonoBehaviour {

    public static NewPlayerPackageTip intence;
    public GameObject[] NewPlayerPackageGet;
    public TweenScale NewPlayerTween;
    public UILabel coinNumber;
    public GameObject Button_BeforeDouble;
    bool showvideo = false;
    void Awake()
    { 
        intence = this;
        // Whether the video button shows is decided once here, when the object wakes.
        Button_BeforeDouble.SetActive(Singleton<ADStrategy>.Instance.isVideoRevive());
    }

    //实例化获得新玩家礼包  设置为激活状态
    public  void ShowNewPlayerPackage()
    {
        this.gameObject.SetActive(true);
        
        NewPlayerTween.ResetToBeginning();
        NewPlayerTween.PlayForward();
        SoundController.m_pIns.PlaySoundByName("LevelUp", false);
    }

    public void ShowVideo()
    {
        // Only requests incentive video 6. The doubled reward comes from ShowVideoInvoke, which
        // sets showvideo and then claims.
        ALBERIXManager.sharedInstance.DistributeIncentiveVideoAdv(6);
    }

    public void ShowVideoInvoke()
    {
        showvideo = true;
        Invoke_GetNewPlayerPackage();
    }

    public void Invoke_GetNewPlayerPackage()
    {
        // The flag picks the amount: 10000 coins when set, otherwise 5000, and the label is
        // updated to match.
        if (showvideo)
        {
            GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].AddCurrency(10000);
            coinNumber.text = "X10000";
        }
        else
        {
            GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].AddCurrency(5000);
            coinNumber.text = "X5000";
        }

        // Recounts upgradable items, since the coin balance has just changed.
        PowerupsPanelLogic.m_pIns.CouldUpgradeItemNumber();

        NewPlayerPackageGet[0].SetActive(false);
        NewPlayerPackageGet[1].SetActive(true);

        // Replays the tween and sound so the switch to the claimed view animates like the first
        // open.
        NewPlayerTween.ResetToBeginning();
        NewPlayerTween.PlayForward();
        SoundController.m_pIns.PlaySoundByName("LevelUp", false);
    }

    public void Invoke_CloseNewPlayerPackage()
    {
        TutorialDialogManager.m_pIns.TutorialDialogLogic(14);
        SoundPlayerController.m_pIns.PlaySoundByName("MeiXian_", "Upgrade attribute");

        // Restores the unclaimed view, so the next time the popup opens it starts from the offer
        // again.
        NewPlayerPackageGet[0].SetActive(true);
        NewPlayerPackageGet[1].SetActive(false);

        this.gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }
}
