/// <summary>
/// The tabs of the power-ups panel.
/// </summary>
public enum OptionItem
{
    Prop,
    Gold,
    Candy,
}
