/*
 * Timed dash item that starts a dash on the controller's speed manager and keeps its own timer, so
 * IsFinish reports when the dash period is over. Before BeginItem the item counts as finished.
 */
using UnityEngine;
using GameLogicNew.ItemLogic;

/*
 * 	道具类
 */

public class NPCICPDash : NPCICPItemBase
{
    public float TimeLong;
    float timer = 0;
    bool end = true;
    public NPCICPDash( float _effectValue) : base((int)ItemType.ICPDash, _effectValue)
    {
        TimeLong = _effectValue;
    }

    public override void BeginItem(PKControl _pk)
    {
        base.BeginItem(_pk);
        if (pkControl.CurSkill.CurSkillType.Equals(SkillType.MoreTime4Item))
        {
            TimeLong = ((NPCSkillMoreTime4Item)pkControl.CurSkill).UseMoreTime4ItemSkill(TimeLong);
        }
        pkControl.CurSpeedManager.StartDash(TimeLong);
        end = false;
        timer = 0;
    }

    public void AddCondition(float _deltaCondition)
    {
        // Extends the speed manager's dash and the local duration by the same amount, so both end
        // together.
        pkControl.CurSpeedManager.AddDashTime(_deltaCondition);
        TimeLong += _deltaCondition;
    }

    public override void Update()
    {
        if (end)
            return;
        timer += Time.deltaTime;
        if (timer > TimeLong)
        {
            timer = 0;
            end = true;
        }
    }

    public bool IsFinish()
    {
        return end;
    }

}
