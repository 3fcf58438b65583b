/// <summary>
/// Awards and collectables. The role chips share their numbers with StudyItemType, so one casts to
/// the other.
/// </summary>
public enum ChipType
{
    FatherChip = StudyItemType.FatherChip,
    MotherChip = StudyItemType.MotherChip,
    SugarChip = StudyItemType.SugarChip,
    XiaoMingChip = StudyItemType.XiaoMingChip,
    MeiXianChip = StudyItemType.MeiXianChip,
    PanadaChip = StudyItemType.PanadaChip,
    Coin = 100,
    Gem,
    Cu,
    Ag,
    Au,
    SonCloth,
    SonCloth_JG,
    BHFatherCloth,
    MotherCloth,
    SuagrCloth,
    XiaoMingCloth,
    MeiXianCloth,
    MeiXianCloth_Alice,
    IronFaceManCloth,
    PandaCloth,
}
