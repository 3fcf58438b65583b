/// <summary>
/// Kinds of PK ticket, for CollectManager.CollectInfo.
/// </summary>
public enum TICKET_TYPE
{
}
