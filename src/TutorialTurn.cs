/*
 * One tutorial step that teaches turning, built on TutorialBase's timer and state. In PREPARE,
 * both arrows appear with their init animations at 4 s and hide at 7 s. After that the timer
 * restarts and the state becomes DOING. In DOING, the SHOW_TIP_LEFT and SHOW_TIP_RIGHT messages
 * play the matching arrow animation. A death outside PREPARE plays the try-again tip, and ending
 * the step plays the nice-job tip.
 */
using UnityEngine;

public class TutorialTurn : TutorialBase
{
    public GameObject m_LeftArrow;
    public GameObject m_RightArrow;
    public GameObject m_TryAgainTip;
    public GameObject m_NiceJobTip;

    /// <summary>
    /// Holds the previous frame's timer so each threshold fires only on the frame that crosses it.
    /// A timer of 6.97 followed by 7.02 hides the tips and switches to DOING.
    /// </summary>
    private float m_lastTime;

    public override void ResetTutorial()
    {
        base.ResetTutorial();
        m_LeftArrow.SetActive(false);
        m_RightArrow.SetActive(false);
        m_TryAgainTip.SetActive(false);
        m_NiceJobTip.SetActive(false);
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
            if (m_lastTime < 4.0f && m_Timer >= 4.0f)
            {
                ShowTips();
            }

            if (m_lastTime < 7.0f && m_Timer >= 7.0f)
            {
                HideTips();
                m_Timer = 0.0f;
                // The thresholds are checked only in PREPARE, so restarting the timer here cannot
                // show the tips again in DOING.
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
        base.RetryTutorial();
        // A retry skips the timed tips and goes straight to the message-driven arrow stage.
        m_pState = TUTORIAL_STATE.DOING;
    }

    public override void ProcessMessage(TUTORIAL_MESSAGE msg)
    {
        base.ProcessMessage(msg);

        switch (msg)
        {
            case TUTORIAL_MESSAGE.SHOW_TIP_LEFT:
                {
                    if (m_pState == TUTORIAL_STATE.DOING)
                    {
                        ShowLeftArrow();
                    }
                }
                break;
            case TUTORIAL_MESSAGE.SHOW_TIP_RIGHT:
                {
                    if (m_pState == TUTORIAL_STATE.DOING)
                    {
                        ShowRightArrow();
                    }
                }
                break;
            case TUTORIAL_MESSAGE.HERO_DIE:
                {
                    if (m_pState != TUTORIAL_STATE.PREPARE)
                    {
                        ShowTryAgainTip();
                    }
                }
                break;
        }
    }

    void ShowTips()
    {
        m_LeftArrow.SetActive(true);
        m_RightArrow.SetActive(true);

        m_LeftArrow.GetComponent<Animation>().Play("LeftArrowInit");
        m_RightArrow.GetComponent<Animation>().Play("RightArrowInit");
    }

    void HideTips()
    {
        m_LeftArrow.SetActive(false);
        m_RightArrow.SetActive(false);
    }

    void ShowLeftArrow()
    {
        m_LeftArrow.GetComponent<Animation>().Play("ShowLeftArrow");
    }

    void ShowRightArrow()
    {
        m_RightArrow.GetComponent<Animation>().Play("ShowRightArrow");
    }

    void ShowTryAgainTip()
    {
        m_TryAgainTip.GetComponent<Animation>().Play();
    }

    void ShowNiceJob()
    {
        m_NiceJobTip.GetComponent<Animation>().Play();
    }   
}
