/// <summary>
/// A HeroBase hero whose base gets "Panda" and "Panda_".
/// </summary>
public class Panada : HeroBase
{
    public Panada() : base("Panda", "Panda_")
    {
    }
}
