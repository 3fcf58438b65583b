/// <summary>
/// The ranked run: set while a run counts for the rank table.
/// </summary>
public class PrixLogic
{
    public bool IsInRankModel;
}
