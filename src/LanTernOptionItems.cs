/// <summary>
/// Two lantern options, numbered 0 and 1 in declaration order: new clothes, then spring festival
/// gifts.
/// </summary>
public enum LanTernOptionItems
{
    NewClothes,
    SpringFestivalGift,
}
