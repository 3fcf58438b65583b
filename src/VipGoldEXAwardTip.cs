/// <summary>
/// Tells the gold VIP of the extra gems it gets each day.
/// </summary>
public class VipGoldEXAwardTip : PopTip
{
}
