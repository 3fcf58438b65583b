/// <summary>
/// The analytics events that CollectManager.CommonEvent reports.
/// </summary>
public enum CollectType
{
    RoleUpgradeSuccess,
    BuyNewClotheEvent,
    SuitUnlockSuccess,
    DollClick,
    PKSlotTicket,
    ShareSuccess,
    ChampionshipStart,
    QuestionDone,
    SuitBoxUnlockSuccess,
    ItemUpgrade,
    QuestionWrong,
    QuestionTime,
    SuitIceUnlockSuccess,
    BoxUnlockOpen,
    EndlessStart,
}
