using System.Collections;
using UnityEngine;

/// <summary>
/// Where a redeem code is typed and sent to the game server. The server answers a good code with
/// its award ("type:count;..."), a wrong one with "Error..."; either answer, or the network's
/// error, goes back to PopPackageLogic's OnRedeemGiftSuccess or OnRedeemGiftFailed.
/// </summary>
public class RedeemGiftTip : PopTip
{
    const string url = "http://server.example/1.6/redeem_gift.php";
    public UIInput CDK;

    public void Invoke_RedeemGift()
    {
        SoundController.m_pIns.PlaySoundByName("Button", false);
        StartCoroutine(redeem(CDK.value.Trim()));
    }

    IEnumerator redeem(string _code)
    {
        WWW www = new WWW(url + "?idg=" + ServerControl.m_pIns.GetIDG() + "&key=" + ServerControl.m_pIns.GetHashKey()
            + "&cdk=" + System.Uri.EscapeDataString(_code));
        yield return www;
        if (string.IsNullOrEmpty(www.error) && !www.text.StartsWith("Error"))
        {
            popPackageLogic.SendMessage("OnRedeemGiftSuccess", www.text);
        }
        else
        {
            popPackageLogic.SendMessage("OnRedeemGiftFailed", string.IsNullOrEmpty(www.error) ? www.text : www.error);
        }
    }

    public void Invoke_CloseRedeemPanel()
    {
        popPackageLogic.Invoke_CloseRedeemPanel();
    }
}
