/// <summary>
/// How a PK round ended: a death, or one side reaching the end of the round's road.
/// </summary>
public enum PKEND_TYPE
{
    NPCDeath,
    PlayerDeath,
    Finish,
}
