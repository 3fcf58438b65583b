/*
 * Popup that shows gem and coin multipliers for a limited-time activity. It opens with a scale
 * tween, and when the tween finishes it hands its own object to
 * PopPackageLogic.CallBack_RefreshUI.
 */
using UnityEngine;

public class LimitActivityTip : MonoBehaviour
{
    [SerializeField]
    private UILabel gemRateTxt;
    [SerializeField]
    private UILabel coinRateTxt;
    [SerializeField]
    TweenScale limitActivityTween;

    private void Awake() 
    {
        // Registered once in Awake, so the callback runs each time the tween finishes rather than
        // only on the first open.
        EventDelegate.Add(limitActivityTween.onFinished, () =>
        {
            PopPackageLogic.m_pIns.CallBack_RefreshUI(this.gameObject);
        });
    }
	public void OpenLimitActivityTip(float _gemRate,float _coinRate) 
    {
        // Resetting before playing makes every open animate from the start, including when the
        // popup was already shown.
        limitActivityTween.ResetToBeginning();
        limitActivityTween.PlayForward();
        SoundController.m_pIns.PlaySoundByName("Button", false);
        // Each rate is shown with an "X" in front, so a rate of 1.5 appears as "X1.5".
        gemRateTxt.SetText("X" + _gemRate.ToString());
        coinRateTxt.SetText("X" + _coinRate.ToString());
        this.gameObject.SetActive(true);
        
    }

    public void Invoke_CloseLimitActivityIntro()
    {
        SoundController.m_pIns.PlaySoundByName("Button", false);
        this.gameObject.SetActive(false);
    }
}
