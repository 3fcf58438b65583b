/*
 * One tutorial step that teaches tilting, built on TutorialBase's timer and state. In PREPARE, the
 * tip and the animated phone appear when the timer passes 2 s and hide at 5 s. After that the
 * timer restarts and the state becomes DOING. A hero death outside PREPARE plays the try-again
 * tip, and ending the step plays the nice-job tip.
 */
using UnityEngine;

public class TutorialTilt : TutorialBase
{
    public GameObject m_TeachTipTilt;
    public GameObject m_Phone;
    public GameObject m_TryAgainTip;
    public GameObject m_NiceJobTip;

    /// <summary>
    /// Holds the previous frame's timer so each threshold fires only on the frame that crosses it.
    /// A timer of 1.98 followed by 2.01 shows the tips; a later 2.5 does not.
    /// </summary>
    private float m_lastTime;

    public override void ResetTutorial()
    {
        base.ResetTutorial();
        m_TeachTipTilt.SetActive(false);
        m_Phone.SetActive(false);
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
            if (m_lastTime < 2.0f && m_Timer >= 2.0f)
            {
                ShowTips();
            }

            if (m_lastTime < 5.0f && m_Timer >= 5.0f)
            {
                HideTips();
                m_Timer = 0.0f;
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
        // A retry goes straight to DOING and skips the timed tips.
        m_pState = TUTORIAL_STATE.DOING;
    }

    public override void ProcessMessage(TUTORIAL_MESSAGE msg)
    {
        base.ProcessMessage(msg);

        switch (msg)
        {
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
        m_TeachTipTilt.SetActive(true);
        m_Phone.SetActive(true);
        m_Phone.GetComponent<Animation>().Play();
    }

    void HideTips()
    {
        m_TeachTipTilt.SetActive(false);
        m_Phone.SetActive(false);       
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
