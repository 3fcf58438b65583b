/*
 * Fills a hero's name, unlock price and skill from a fixed table keyed by hero type.
 * GameRunningData.ComputeUnlockNeed scales this price by the share of chips still missing, so
 * changing a price here changes what UnlockHero charges.
 */
using GameLogicNew.RoleLogicNew;

/// <summary>
/// A hero's fixed config: its name, its price and its skill.
/// </summary>
public class HeroConfigInfo
{
    public string CurRoleName { get; private set; }
    public CurrencyTypeValuePair[] UnlockNeedValue { get; private set; }
    public SkillType SType { get; private set; }

    public HeroConfigInfo(int _roleType)
    {
        // A type with no case leaves all three properties unset, so UnlockNeedValue is then null.
        switch (_roleType)
        {
            case HeroType.BHSon: set("大头儿子", "", SkillType.MoreTime4Item); break;
            case HeroType.BHFather: set("小头爸爸", "GOLD:10000", SkillType.MoreCoin); break;
            case HeroType.BHMother: set("围裙妈妈", "GOLD:20000", SkillType.MoreHP); break;
            case HeroType.Sugar: set("棉花糖", "GOLD:30000", SkillType.MoreScore); break;
            case HeroType.XiaoMing: set("小明", "GOLD:30000", SkillType.MoreLantern); break;
            case HeroType.MeiXian: set("美仙老师", "GEM:100", SkillType.SlowDown); break;
            case HeroType.IronFaceMan: set("铁面侠", "GEM:200", SkillType.MoreAttack); break;
            case HeroType.Panada: set("熊猫嘟嘟", "GEM:150", SkillType.MoreChip); break;
        }
    }

    /// <summary>
    /// It is called once, from the constructor, and the setters are private, so the config never
    /// changes afterwards.
    /// </summary>
    private void set(string _name, string _price, SkillType _skill)
    {
        CurRoleName = _name;
        UnlockNeedValue = _price.Conver2CurrencyTypeValuePairArr();
        SType = _skill;
    }
}
