/// <summary>
/// The super package offer; PayManager calls PopPackageLogic.GetSuperPackage once paid.
/// </summary>
public class SuperPackageTip : PackageTip
{
    public void Invoke_BuySuperPackage()
    {
        popPackageLogic.Invoke_BuySuperPackageBtn();
    }

    public void Invoke_CloseSuperPackage()
    {
        popPackageLogic.Invoke_CloseSuperPackage();
    }
}
