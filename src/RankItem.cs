/// <summary>
/// One rank rule's data, the item type of RankRuleViewManager.
/// </summary>
public class RankItem
{
}
