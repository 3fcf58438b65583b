/// <summary>
/// The free gift package (pay item 1, priced 0): got without paying.
/// </summary>
public class FreePackageTip : PackageTip
{
    public void GetFreePackage()
    {
        PayManager.m_pIns.AcceptPurchaseItem(PayType.Item1);
        ShowPackageGet(false);
    }

    public void Invoke_GetFreePackage()
    {
        popPackageLogic.GetFreePackage();
    }

    public void Invoke_CloseFreePackage()
    {
        popPackageLogic.Invoke_CloseFreePackage();
    }
}
