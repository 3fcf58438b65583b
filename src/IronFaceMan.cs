/// <summary>
/// The iron-face hero's display: head icon Head_Hero, voice clips prefixed IronFaceMan_.
/// </summary>
public class IronFaceMan : HeroBase
{
    public IronFaceMan() : base("Hero", "IronFaceMan_")
    {
    }
}
