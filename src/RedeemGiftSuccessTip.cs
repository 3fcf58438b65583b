/// <summary>
/// Shows what a redeem code gave; its GiftAwardLogic lists the awards.
/// </summary>
public class RedeemGiftSuccessTip : PopTip
{
    public void Invoke_CloseRedeemGiftSuccess()
    {
        popPackageLogic.Invoke_CloseRedeemFailedPanel();
    }
}
