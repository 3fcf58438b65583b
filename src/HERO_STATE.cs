/// <summary>
/// A hero's state: UNACTIVE not owned yet, ACTIVE owned, EQUIP the hero in use.
/// </summary>
public enum HERO_STATE
{
    UNACTIVE = 0,
    UNLOCK,
    ACTIVE,
    EQUIP,
}
