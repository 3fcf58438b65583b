using UnityEngine;

/// <summary>
/// The discounted month card offer; its tween also plays the month card pop-up.
/// </summary>
public class DisMonthPackageTip : PopTip
{
    public TweenScale GetMonthTween()
    {
        return tipTween;
    }

    public void Invoke_BuyMonthPackage()
    {
        PopPackageLogic.m_pIns.Invoke_BuyMonthPackageBtn();
    }

    public void Invoke_CloseDisMonth()
    {
        Show(false);
        PopPackageLogic.m_pIns.Invoke_CloseDisMonth();
    }
}
