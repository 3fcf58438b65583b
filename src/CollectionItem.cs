/// <summary>
/// How many of one collectable the player (or a PK rival) has.
/// </summary>
public class CollectionItem
{
    public Int ItemCount;
}
