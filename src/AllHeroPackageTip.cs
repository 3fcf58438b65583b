/// <summary>
/// The all-heroes package offer, shown while some hero is still locked; PayManager unlocks every
/// hero and calls PopPackageLogic.GetAllHeroPackage once paid.
/// </summary>
public class AllHeroPackageTip : PopTip
{
    public void Invoke_BuyAllHeroPackage()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        PayManager.m_pIns.callPluginPurchase(PayType.Item100);
    }
}
