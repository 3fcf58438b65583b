/*
 * Holds the scripted dialog steps the lessons call. Each step pauses the game, opens a tutorial
 * dialog by index and plays a voice line through the sound controller. The attack step also shows
 * the attack tips. The item step runs only while the dialog index is 10 and forces the shield to
 * be used.
 */
using UnityEngine;

public class TutorialLogic : MonoBehaviour
{
    public static TutorialLogic m_pIns = null;
    void Awake()
    {
        m_pIns = this;
    }

    public void MagnetTutorial()
    {
        GameUIController.m_pIns.PauseGame(true);
        TutorialDialogManager.m_pIns.TutorialDialogLogic(8);
        SoundPlayerController.m_pIns.PlaySoundByName("MeiXian_", "Get prop");
    }

    public void AttackTutorial()
    {
        GameUIController.m_pIns.PauseGame(true);
        TutorialDialogManager.m_pIns.TutorialDialogLogic(7);
        SoundPlayerController.m_pIns.PlaySoundByName("MeiXian_", "Flying animal");

		TutorialAttack.m_pIns.ShowTips();
    }

    public void ItemPurchaseUseTutorial()
    {
        if (TutorialDialogManager.m_pIns.DialogIndex == 10)
        {
            GameUIController.m_pIns.PauseGame(true);
            TutorialDialogManager.m_pIns.TutorialDialogLogic(10);
            SoundPlayerController.m_pIns.PlaySoundByName("Dad_", "Prop");
            MainPanelLogic.m_pIns.ForceUseShield();
        }

    }


}
