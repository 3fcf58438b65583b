/// <summary>
/// The limited new-year package (the discounted iron-face hero) with the count of packages left;
/// once paid PayManager gives the hero and calls PopPackageLogic.BuyPreferencePackageSuccess.
/// </summary>
public class NewYearPackageTip : PopTip
{
    public UILabel PackageNumTxt;

    public void Hide()
    {
        Show(false);
    }

    public void RefreshNewYearPackageNum(bool _isOver, int _showNum)
    {
        PackageNumTxt.SetText(_isOver ? "已售罄" : "仅剩" + _showNum + "份");
    }

    public void Invoke_BuyNewYearPackage()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        PayManager.m_pIns.callPluginPurchase(PayType.Item30);
    }

    public void Invoke_CloseNewYearPackage()
    {
        Hide();
        PopPackageLogic.m_pIns.Invoke_CloseDiscountIconFacePackage();
    }
}
