/// <summary>
/// A hero whose base gets "Ming" and "XiaoMing_"; it adds nothing else.
/// </summary>
public class XiaoMing : HeroBase
{
    public XiaoMing() : base("Ming", "XiaoMing_")
    {
    }
}
