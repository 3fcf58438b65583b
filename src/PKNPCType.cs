/// <summary>
/// The PK rival's role; the values are the hero types (HeroType).
/// </summary>
public enum PKNPCType
{
    BHSon = 1,
    BHFather = 2,
    BHMother = 3,
    Sugar = 4,
    XiaoMing = 5,
    MeiXian = 6,
    IronFaceMan = 7,
    Panada = 8,
}
