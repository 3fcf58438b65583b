/// <summary>
/// The PK rival's skill: the skill of its hero (HeroConfigInfo.SType).
/// </summary>
public class NPCSkillBase
{
    public SkillType CurSkillType { get; private set; }

    public NPCSkillBase(SkillType _type)
    {
        CurSkillType = _type;
    }

    /// <summary>
    /// The skill of a rival of that role and level.
    /// </summary>
    public static NPCSkillBase Create(PKNPCType _npcType, int _level)
    {
        SkillType type = GameRunningData.m_pIns.LoadedHeroInfoMap[(int)_npcType].RoleConfigInfoObj.SType;
        if (type == SkillType.MoreTime4Item)
        {
            return new NPCSkillMoreTime4Item(_level);
        }
        return new NPCSkillBase(type);
    }
}
