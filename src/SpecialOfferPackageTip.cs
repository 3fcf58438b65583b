using UnityEngine;

/// <summary>
/// The special-offer package tip (PayType.Item2): offered until it is bought once.
/// </summary>
public class SpecialOfferPackageTip : MonoBehaviour
{
    public void ShowSpecialOfferPackage(bool _isReviver)
    {
        gameObject.SetActive(true);
    }

    public void Invoke_BuySpecialOfferPackage()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        PayManager.m_pIns.callPluginPurchase(PayType.Item2);
    }

    public void Invoke_CloseSpecialOfferPackage()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Paid: the offer closes and its button goes for good.
    /// </summary>
    public void OnBought()
    {
        gameObject.SetActive(false);
        PopPackageLogic.m_pIns.haveBuySpecialOfferPackage = 1;
        LocalInfoLogic.m_pIns.SetInt("HaveBuySpecialOfferPackage", 1);
        PopPackageLogic.m_pIns.SpecialOfferBtnInit();
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
}
