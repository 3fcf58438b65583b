/// <summary>
/// The over-value package offer; PayManager calls PopPackageLogic.GetOverValuePackage once paid.
/// </summary>
public class OverValuePackageTip : PackageTip
{
    public void Invoke_BuyOverValuePackage()
    {
        popPackageLogic.Invoke_BuyOverValuePackageBtn();
    }

    public void Invoke_CloseOverValuePackage()
    {
        popPackageLogic.Invoke_CloseOverValuePackage();
    }
}
