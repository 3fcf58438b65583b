/// <summary>
/// A hero that passes "Candy" and "Sugar_" to HeroBase.
/// </summary>
public class Sugar : HeroBase
{
    public Sugar() : base("Candy", "Sugar_")
    {
    }
}
