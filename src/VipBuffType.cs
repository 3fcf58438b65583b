/// <summary>
/// The benefits of a VIP tier (see Vip).
/// </summary>
public enum VipBuffType
{
    Coin,
    PKFree,
    ReviveFree,
    PropTime,
}
