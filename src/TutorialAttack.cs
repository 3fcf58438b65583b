/*
 * Runs the attack lesson. On a start that does not follow a retry, it has the shared tutorial
 * helper pause the game, open the attack dialog and show the tips. Each frame in PREPARE it shows
 * the tips at 0.5 seconds, hides them at 3 seconds and then switches to DOING. A hero death plays
 * the try-again tip and retries straight into DOING.
 */
using UnityEngine;
public class TutorialAttack : TutorialBase
{
    public GameObject m_TeachTipAttack;
	public GameObject m_Finger;
	public GameObject m_TryAgainTip;
	public GameObject m_NiceJobTip;
    private float m_lastTime;
    private bool retryFlag;

	public static TutorialAttack m_pIns = null;
	// Use this for initialization
	void Awake () {
		m_pIns = this;
	}

    public override void ResetTutorial()
    {
        base.ResetTutorial();
		m_TeachTipAttack.SetActive(false);
		m_Finger.SetActive (false);
        m_TryAgainTip.SetActive(false);
		m_NiceJobTip.SetActive(false);
		m_Finger.GetComponent<Animation> ().Stop ();
    }

    public override void StartTutorial()
    {
        base.StartTutorial();
        // retryFlag is set by RetryTutorial. It skips the dialog for one start and is cleared
        // here.
        if(!retryFlag)
        TutorialLogic.m_pIns.AttackTutorial();
        retryFlag = false;
    }


    public override void ProcessLogic()
    {
        base.ProcessLogic();
        if (m_pState == TUTORIAL_STATE.PREPARE)
        {
            // Comparing last frame's timer with this frame's makes each step fire once, in the
            // frame the timer crosses the mark. Resetting m_Timer to 0 also keeps the 3-second
            // step from repeating.
            if (m_lastTime < 0.50f && m_Timer >= 0.50f)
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
        retryFlag = true;
        base.RetryTutorial();
        m_pState = TUTORIAL_STATE.DOING;
    }

    public override void ProcessMessage(TUTORIAL_MESSAGE msg)
    {
        base.ProcessMessage(msg);
        switch (msg)
        {
            case TUTORIAL_MESSAGE.HERO_DIE:
				if(m_pState != TUTORIAL_STATE.READY)
				{
					ShowTryAgainTip();
					RetryTutorial();
				}
				
                break;
            default:
                break;
        }
    }

    public void ShowTips()
    {
        m_TeachTipAttack.SetActive(true);
		m_Finger.SetActive(true);
		m_Finger.GetComponent<Animation>().Play();
    }

    public void HideTips()
    {
		m_Finger.GetComponent<Animation>().Stop();
        m_TeachTipAttack.SetActive(false);
		m_Finger.SetActive(false);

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
