/*
 * Runs the lesson on catching the death enemy. After the hero has been on the ground for more than
 * 10 seconds, counting only frames spent out of the air, it lets the death appear, sets the boss's
 * tutorial distance, pauses the game and opens dialog 17 with a voice line. This happens once per
 * start. In PREPARE the tips show at 2 seconds and hide at 5.5, and either a hero death or the
 * enemy's death ends the lesson.
 */
using UnityEngine;
public class TutorialDeath : TutorialBase
{
    public GameObject m_TeachTipCatchDeath;
	public GameObject m_ArrowPointToDeath;
	public GameObject m_TryAgainTip;
	public GameObject m_NiceJobTip;

    private float m_lastTime;
    private float timer = 0;
    private bool tutorialFlag = false;
    /// <summary>
    /// At 60 frames a second this is about 600 grounded frames before the lesson triggers.
    /// </summary>
    readonly float delayTime = 10.0f;
    public override void ResetTutorial()
    {
        base.ResetTutorial();
        m_TeachTipCatchDeath.SetActive(false);
        m_ArrowPointToDeath.SetActive(false);
        m_TryAgainTip.SetActive(false);
		m_NiceJobTip.SetActive(false);
    }

    void startDeathTutorial()
    {
        Debug.Log("startDeathTutorial");
        TutorialManager.m_pIns.SetEnableDeathAppear(true);
        var sc = BossLogicManager.m_pIns.CurBossLogic;
        sc.SetTutorialDistance();

    }
    public override void StartTutorial()
    {
        base.StartTutorial();
        timer = 0;
        Debug.Log("TutorialDeath StartTutorial");
        tutorialFlag = false;
    }


    public override void ProcessLogic()
    {
        base.ProcessLogic();
        // tutorialFlag limits the trigger to once per StartTutorial, which clears both the flag
        // and the timer.
        if (!tutorialFlag && !FlyControl.m_pIns.BeInAir)
        {
            if (timer > delayTime)
            {
                startDeathTutorial();
                Debug.Log("TutorialDeath StartTutorial");
                tutorialFlag = true;
                GameUIController.m_pIns.PauseGame(true);
                TutorialDialogManager.m_pIns.TutorialDialogLogic(17);
                SoundPlayerController.m_pIns.PlaySoundByName("MeiXian_", "Boss");
            }
            else
            {
                timer += Time.deltaTime;
            }
        }
        if (m_pState == TUTORIAL_STATE.PREPARE)
        {
            if (m_lastTime < 2.0f && m_Timer >= 2.0f)
            {
                ShowTips();
            }
            if (m_lastTime < 5.5f && m_Timer >= 5.5f)
            {
                HideTips();
                m_Timer = 0f;
                m_pState = TUTORIAL_STATE.DOING;
            }
        }
        m_lastTime = m_Timer;

        
    }

    public override void EndTutorial()
    {
        base.EndTutorial();
        // Turns the death appearance off again once the lesson ends.
        TutorialManager.m_pIns.SetEnableDeathAppear(false);

		ShowNiceJob();
    }

    public override void RetryTutorial()
    {
        base.RetryTutorial();
        startDeathTutorial();
        // Unlike the other lessons, a retry reruns the death setup and returns to PREPARE, so the
        // tips show again.
        m_pState = TUTORIAL_STATE.PREPARE;

    }

    public override void ProcessMessage(TUTORIAL_MESSAGE msg)
    {
        base.ProcessMessage(msg);
        switch (msg)
        {
            // Both kinds of death end the lesson instead of retrying it.
            case TUTORIAL_MESSAGE.HERO_DIE:
                if (m_pState != TUTORIAL_STATE.READY)
                {
                    EndTutorial();
                }
                break;
            case TUTORIAL_MESSAGE.DEATH_DIE:
                if (m_pState != TUTORIAL_STATE.READY)
                {
                    EndTutorial();
                }
                break;
            default:
                break;
        }
    }

    private void ShowTips()
    {
        m_TeachTipCatchDeath.SetActive(true);
        m_ArrowPointToDeath.SetActive(true);
    }

    private void HideTips()
    {
        m_TeachTipCatchDeath.SetActive(false);
        m_ArrowPointToDeath.SetActive(false);
    }
	private void ShowTryAgainTip()
	{
		m_TryAgainTip.GetComponent<Animation>().Play();
	}
	private void ShowNiceJob()
	{
		m_NiceJobTip.GetComponent<Animation>().Play();
	}
}
