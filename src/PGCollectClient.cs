using System.Collections.Generic;

/// <summary>
/// The maker's own statistics of purchases and ads, reported as analytics events.
/// </summary>
public class PGCollectClient
{
    public static PGCollectClient Instance = new PGCollectClient();

    public void IAPSuccess(string _orderId, string _cents, string _productId)
    {
        CollectInfoManager.onEvent("IAPSuccess", new Dictionary<string, string> { { "Order", _orderId }, { "Cents", _cents }, { "Product", _productId } });
    }

    public void AdEvent(string _result)
    {
        CollectInfoManager.onEvent("AdEvent", new Dictionary<string, string> { { "Result", _result } });
    }
}
