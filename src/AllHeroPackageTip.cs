/// <summary>
/// The all-heroes package offer, shown while some hero is still locked.
/// </summary>
public class AllHeroPackageTip : PopTip
{
}
