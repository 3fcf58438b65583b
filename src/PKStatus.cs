/// <summary>
/// The player's state shown on the PK progress bar.
/// </summary>
public enum PKStatus
{
    Run,
    Revive,
}
