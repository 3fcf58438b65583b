/*
 * Runs the jump lesson. In PREPARE it shows the swipe tips and the up arrow at 1 second, hides
 * them at 3 seconds and then waits in DOING. While in DOING, a SHOW_TIP_UP message replays the
 * arrow animation, and a hero death only plays the try-again tip. The static JumpTutorialFlag
 * becomes true when the tips are shown and false on reset.
 */
using UnityEngine;
public class TutorialJump : TutorialBase
{
    public GameObject m_TeachTipSwipe;
	public GameObject m_TeachTipToJump;
	public GameObject m_UpArrow;
    public GameObject m_TryAgainTip;
	public GameObject m_NiceJobTip;
    private float m_lastTime;
    public static bool JumpTutorialFlag = false;
    public override void ResetTutorial()
    {
        base.ResetTutorial();
		m_TeachTipSwipe.SetActive(false);
		m_TeachTipToJump.SetActive(false);
        m_TryAgainTip.SetActive(false);
        m_UpArrow.SetActive(false);
        JumpTutorialFlag = false;
    }

    public override void StartTutorial()
    {
        base.StartTutorial();
    }


    public override void ProcessLogic()
    {
        base.ProcessLogic();
        if (m_pState == TUTORIAL_STATE.PREPARE)
        {
            if (m_lastTime < 1.0f && m_Timer >= 1.0f)
            {
                ShowTips();
            }
            if (m_lastTime < 3.0f && m_Timer >= 3.0f)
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
		ShowNiceJob();

    }

    public override void RetryTutorial()
    {
        // A retry skips PREPARE, so the tips are not shown again.
        base.RetryTutorial();
        m_pState = TUTORIAL_STATE.DOING;
    }

    public override void ProcessMessage(TUTORIAL_MESSAGE msg)
    {
        base.ProcessMessage(msg);
        switch (msg)
        {
            case TUTORIAL_MESSAGE.SHOW_TIP_UP:
                if (m_pState == TUTORIAL_STATE.DOING)
                {
                    ShowUpArrow();
                }
                break;
            // No retry is started here, unlike the attack lesson.
            case TUTORIAL_MESSAGE.HERO_DIE:
				if(m_pState != TUTORIAL_STATE.READY)
				{
					ShowTryAgainTip();
				}
               
                break;
            default:
                break;
        }
    }

    private void ShowTips()
    {
        m_TeachTipSwipe.SetActive(true);
        m_TeachTipToJump.SetActive(true);
		m_UpArrow.SetActive(true);
        m_UpArrow.GetComponent<Animation>().Play("ArrowUpAnim");
        // Until RoleControl reports the jump lesson finished, showing the tips pauses the game.
        // After that, the tips close by themselves once the arrow clip has played.
        if (!RoleControl.JumpTutorialFinishFlag)
        {
            GameUIController.m_pIns.PauseGame(true);
        }
        else
        {

            // Invoke finds the method by name, so renaming HideTips breaks this call without a
            // compile error.
            Invoke("HideTips", m_UpArrow.GetComponent<Animation>().clip.length);
        }
        JumpTutorialFlag = true;
    }

    private void HideTips()
    {
        m_TeachTipSwipe.SetActive(false);
        m_TeachTipToJump.SetActive(false);
        m_TryAgainTip.SetActive(false);
        m_UpArrow.SetActive(false);

    }



    private void ShowUpArrow()
    {
        m_UpArrow.GetComponent<Animation>().Play("ArrowUpAnim");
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
