/*
 * Popup that shows how far the player is into a monthly package: days claimed, days left, and the
 * candy and coins still to come. Init must be called before the close button is used, because
 * closing goes through the stored PopPackageLogic.
 */
using UnityEngine;

public class MonthPackageTodayTip : MonoBehaviour {

    public UILabel text_hadGetMonthPackageDays;
    public UILabel text_remainderDays;
    public UILabel text_remainderCandys;
    public UILabel text_remainderCoins;

    private PopPackageLogic popPackageLogic;
    [SerializeField]
    private TweenScale monthPackageTween;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }
    public void Show(bool _state)
    {
        // Opening resets and replays the scale tween; closing just deactivates the object without
        // animating.
        this.gameObject.SetActive(_state);
        if (_state)
        {
            monthPackageTween.ResetToBeginning();
            monthPackageTween.PlayForward();
        }
    }

    /// <summary>
    /// All four values are written as plain integers through SetText's int form; no formatting or
    /// range checks are done here.
    /// </summary>
    public void ConfigCurMonthPackage(int _hadGetMonthPackageDays, int _remainderDays, int _remainderCandys, int _remainderCoins)
    {
        
        text_hadGetMonthPackageDays.SetText(_hadGetMonthPackageDays);
        text_remainderDays.SetText(_remainderDays);
        text_remainderCandys.SetText(_remainderCandys);
        text_remainderCoins.SetText(_remainderCoins);
    }

    public void Invoke_CloseMonthPackageToday()
    {
        popPackageLogic.Invoke_CloseMonthPackageToday();
    }
}
