/*
 * Runs the lane-switch lesson. In PREPARE both arrows appear at 2 seconds and hide at 3, and then
 * the lesson waits in DOING. While in DOING, a SHOW_TIP_LEFT or SHOW_TIP_RIGHT message shows the
 * matching arrow and sets its static flag, which stays set until ResetTutorial clears it. A hero
 * death only plays the try-again tip.
 */
using UnityEngine;
public class TutorialSwitchRoad : TutorialBase
{
    public GameObject m_LeftArrow;
    public GameObject m_RightArrow;
    public GameObject m_TryAgainTip;
    public GameObject m_NiceJobTip;
    private float m_lastTime;
    public static bool LeftTutorialFlag = false;
    public static bool RightTutorialFlag = false;
    public override void ResetTutorial()
    {
        base.ResetTutorial();
        m_LeftArrow.SetActive(false);
        m_RightArrow.SetActive(false);
        m_TryAgainTip.SetActive(false);
        m_NiceJobTip.SetActive(false);
        LeftTutorialFlag = false;
        RightTutorialFlag = false;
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
            // Showing at 2 seconds and hiding at 3 leaves the arrows up for one second, and the
            // edge checks make each step fire once.
            if (m_lastTime < 2.0f && m_Timer >= 2.0f)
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
        // In DOING, an arrow is hidden every frame unless its SHOW_TIP message has set its flag.
        if (!LeftTutorialFlag && m_pState == TUTORIAL_STATE.DOING)
        {
            m_LeftArrow.SetActive(false);
        }
        if (!RightTutorialFlag && m_pState == TUTORIAL_STATE.DOING)
        {
            m_RightArrow.SetActive(false);
        }
    }

    public override void EndTutorial()
    {
        base.EndTutorial();
		ShowNiceJob();
    }

    public override void RetryTutorial()
    {
        base.RetryTutorial();
        // A retry goes straight to DOING without replaying the PREPARE arrows.
        m_pState = TUTORIAL_STATE.DOING;
    }

    public override void ProcessMessage(TUTORIAL_MESSAGE msg)
    {
        base.ProcessMessage(msg);
        switch (msg)
        {
            case TUTORIAL_MESSAGE.SHOW_TIP_LEFT:
                if (m_pState == TUTORIAL_STATE.DOING)
                {
                    ShowLeftArrow();
                }
                break;
            case TUTORIAL_MESSAGE.SHOW_TIP_RIGHT:
                if (m_pState == TUTORIAL_STATE.DOING)
                {
                    ShowRightArrow();
                }
                break;
            case TUTORIAL_MESSAGE.HERO_DIE:
                if (m_pState != TUTORIAL_STATE.READY)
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
        m_LeftArrow.SetActive(true);
        m_RightArrow.SetActive(true);
    }

    private void HideTips()
    {
        m_LeftArrow.SetActive(false);
        m_RightArrow.SetActive(false);
    }

    private void ShowLeftArrow()
    {
        m_LeftArrow.SetActive(true);
        m_LeftArrow.GetComponent<Animation>().Play("ArrowLeftAnim");
        // Until RoleControl reports the left move learned, the hero is slowed down and the arrow
        // stays up. After that, HideTips runs once the clip length has passed and hides both
        // arrows. Invoke finds HideTips by name, so renaming it breaks this call without a compile
        // error.
        if (!RoleControl.MoveLeftTutorialFinishFlag)
        {
            RoleControl.m_pIns.TutorialSlowDown();
        }
        else
        {
            Invoke("HideTips", m_LeftArrow.GetComponent<Animation>().clip.length);
        }
        // The flag is static, so every instance shares it and it lasts until the next reset.
        LeftTutorialFlag = true;

    }

    private void ShowRightArrow()
    {
        m_RightArrow.SetActive(true);
        m_RightArrow.GetComponent<Animation>().Play("ArrowRightAnim");
        // Follows the same rule as the left arrow, using the right-move flag.
        if (!RoleControl.MoveRightTutorialFinishFlag)
        {
            RoleControl.m_pIns.TutorialSlowDown();
        }
        else
        {
            Invoke("HideTips", m_RightArrow.GetComponent<Animation>().clip.length);
        }
        
        RightTutorialFlag = true;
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
