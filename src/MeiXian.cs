/// <summary>
/// A hero built on HeroBase, passing it the fixed strings "Teacher" and "MeiXian_".
/// </summary>
public class MeiXian : HeroBase
{
    public MeiXian() : base("Teacher", "MeiXian_")
    {
    }
}
