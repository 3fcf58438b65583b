using UnityEngine;

/// <summary>
/// One tutorial step. TutorialManager calls ProcessLogic every unpaused frame, which counts
/// m_Timer; the steps override these to show their tips at their times.
/// </summary>
public class TutorialBase : MonoBehaviour
{
    protected TUTORIAL_STATE m_pState = TUTORIAL_STATE.READY;
    protected float m_Timer;

    public virtual void ResetTutorial()
    {
        m_pState = TUTORIAL_STATE.READY;
        m_Timer = 0f;
    }

    public virtual void StartTutorial()
    {
        m_pState = TUTORIAL_STATE.PREPARE;
        m_Timer = 0f;
    }

    public virtual void ProcessLogic()
    {
        m_Timer += Time.deltaTime;
    }

    /// <summary>
    /// The step is passed: it goes back to READY and the manager moves on to the next one.
    /// </summary>
    public virtual void EndTutorial()
    {
        m_pState = TUTORIAL_STATE.READY;
        TutorialManager.m_pIns.TutorialEndCallback(this);
    }

    public virtual void RetryTutorial()
    {
        m_Timer = 0f;
    }

    public virtual void ProcessMessage(TUTORIAL_MESSAGE msg)
    {
    }
}
