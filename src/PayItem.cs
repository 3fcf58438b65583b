/// <summary>
/// One product of a pay channel: its index (the PayType value), the channel's product id, name and
/// price, and the order being paid for it.
/// </summary>
public class PayItem
{
    public int index;
    public string id;
    public string name;
    public double cash;
    public string orderId = string.Empty;

    public PayItem(int _index, string _id, string _name, double _cash, int[] _extras)
    {
        index = _index;
        id = _id;
        name = _name;
        cash = _cash;
    }

    /// <summary>
    /// Starts a new order for this product.
    /// </summary>
    public void CreateOrderID()
    {
        orderId = ALBERIXManager.sharedInstance.getDefaultOrderId(id);
    }
}
