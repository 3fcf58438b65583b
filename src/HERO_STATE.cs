/// <summary>
/// A hero's state: UNACTIVE not yet available, UNLOCK may be bought, ACTIVE owned, EQUIP the hero in
/// use.
/// </summary>
public enum HERO_STATE
{
    UNACTIVE = 0,
    UNLOCK,
    ACTIVE,
    EQUIP,
}
