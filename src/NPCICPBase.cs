/*
 * Timed item that adds up frame time and ends itself once the elapsed time passes its duration,
 * which starts as the effect value.
 */
using UnityEngine;

/*
 * 	道具类
 */

public class NPCICPBase : NPCICPItemBase
{
    protected float m_fLastTime;//道具使用时间
    protected float m_timer;//道具使用时间
    protected bool m_bEnd;//是否已经结束

    public NPCICPBase(int _type, float _effectValue)
        : base(_type, _effectValue)
    {
        m_fLastTime = _effectValue;
        m_bEnd = false;
        m_timer = 0;
    }

    public override void BeginItem(PKControl _pk)
    {
        base.BeginItem(_pk);

        // A MoreTime4Item skill may replace the duration once at start; pkControl is read only
        // after base.BeginItem has run.
        if (pkControl.CurSkill.CurSkillType.Equals(SkillType.MoreTime4Item))
        {
            m_fLastTime = ((NPCSkillMoreTime4Item)pkControl.CurSkill).UseMoreTime4ItemSkill(m_fLastTime);
        }
    }

	public override void EndItem(){
		m_timer = 0;
		m_bEnd = true;
	}

    public override void Update()
    {
        if (m_bEnd)
            return;
        m_timer += Time.deltaTime;
        if (m_timer > m_fLastTime)
        {
			EndItem();
        }
    }
}
