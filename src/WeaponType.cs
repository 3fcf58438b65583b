/// <summary>
/// A hero's throwing weapon: (hero type - 1) + 8 * (suit number - 1), as Hero.CreateWeapon counts.
/// </summary>
public enum WeaponType
{
    BHSon, BHFather, BHMother, Sugar, XiaoMing, MeiXian, IronFaceMan, Panada,
    BHSon_2, BHFather_2, BHMother_2, Sugar_2, XiaoMing_2, MeiXian_2, IronFaceMan_2, Panada_2,
    BHSon_3, BHFather_3, BHMother_3, Sugar_3, XiaoMing_3, MeiXian_3, IronFaceMan_3, Panada_3,
}
