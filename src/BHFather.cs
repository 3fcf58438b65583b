/// <summary>
/// The Dad hero, a HeroBase given "Dad" and "Dad_".
/// </summary>
public class BHFather : HeroBase
{
    public BHFather() : base("Dad", "Dad_")
    {
    }
}
