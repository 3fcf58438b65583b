/*
 * Runs the magnet lesson, which has no tip objects of its own. A start that does not follow a
 * retry opens the magnet dialog through the shared helper. PREPARE just waits 3 seconds before
 * moving to DOING, and a hero death plays the try-again tip.
 */
using UnityEngine;
public class TutorialMagnetRoad : TutorialBase
{
	public GameObject m_TryAgainTip;
	public GameObject m_NiceJobTip;
	private float m_lastTime;
	private bool retryFlag;
	public override void ResetTutorial()
	{
		base.ResetTutorial();
		m_TryAgainTip.SetActive(false);
		m_NiceJobTip.SetActive(false);
	}
	
	public override void StartTutorial()
	{
		base.StartTutorial();
		// RetryTutorial sets retryFlag before its base call, and it is cleared here, so the dialog
		// shows once per fresh start.
		if(!retryFlag)
			TutorialLogic.m_pIns.MagnetTutorial();
		retryFlag = false;
	}
	
	
	public override void ProcessLogic()
	{
		base.ProcessLogic();
		if (m_pState == TUTORIAL_STATE.PREPARE)
		{
			if (m_lastTime < 3.0f && m_Timer >= 3.0f)
			{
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
			}
			
			break;
		default:
			break;
		}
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
