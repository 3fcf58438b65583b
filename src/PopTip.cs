using UnityEngine;

/// <summary>
/// A pop-up that PopPackageLogic loads from Resources/Tip. Init hands it the hub its buttons call;
/// Show opens it with its scale tween, or closes it.
/// </summary>
public class PopTip : MonoBehaviour
{
    [SerializeField]
    protected TweenScale tipTween;
    protected PopPackageLogic popPackageLogic;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        this.gameObject.SetActive(_state);
        if (_state)
        {
            tipTween.ResetToBeginning();
            tipTween.PlayForward();
        }
    }

    /// <summary>
    /// The close button of a tip whose closing needs nothing more.
    /// </summary>
    public void Invoke_Close()
    {
        Show(false);
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }
}
