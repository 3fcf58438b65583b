/// <summary>
/// One rank rule's row, the view type of RankRuleViewManager.
/// </summary>
public class RankViewItem
{
}
