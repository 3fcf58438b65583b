/// <summary>
/// The Son hero, a HeroBase given "Son" and "BigHead_".
/// </summary>
public class BHSon : HeroBase
{
    public BHSon() : base("Son", "BigHead_")
    {
    }
}
