/// <summary>
/// The rival's items last longer by the skill's value at its level, in seconds.
/// </summary>
public class NPCSkillMoreTime4Item : NPCSkillBase
{
    private float moreTime;

    public NPCSkillMoreTime4Item(int _level) : base(SkillType.MoreTime4Item)
    {
        moreTime = SkillManager.m_pIns.SkillConfigObj.SkillMap[SkillType.MoreTime4Item].LevelEVMap[_level];
    }

    public float UseMoreTime4ItemSkill(float _time)
    {
        return _time + moreTime;
    }
}
