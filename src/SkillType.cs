/// <summary>
/// A hero's skill, named in the hero config and described in Resources/XML/Skill.
/// </summary>
public enum SkillType
{
    MoreTime4Item,
    MoreCoin,
    MoreHP,
    MoreScore,
    MoreLantern,
    SlowDown,
    MoreAttack,
    MoreChip,
}
