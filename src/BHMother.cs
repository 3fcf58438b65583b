/// <summary>
/// The Mum hero, a HeroBase given "Mum" and "Mum_".
/// </summary>
public class BHMother : HeroBase
{
    public BHMother() : base("Mum", "Mum_")
    {
    }
}
