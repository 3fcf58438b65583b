/// <summary>
/// Tells that the VIP tier went up, with the new tier's badge.
/// </summary>
public class VipUpgradeSuccessTip : PopTip
{
    public UISprite VipLevelSprite;

    public void ShowVipUpgradeSuccess(string _levelTag)
    {
        VipLevelSprite.spriteName = _levelTag;
        Show(true);
    }

    public void Invoke_CloseVipUpVipLevelSuccessPanel()
    {
        popPackageLogic.Invoke_CloseVipUpVipLevelSuccessPanel();
    }
}
