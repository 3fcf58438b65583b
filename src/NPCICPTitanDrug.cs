/*
 * Timed titan item that raises BeInTitan on the controller when it begins and lowers it again once
 * its duration has elapsed.
 */
using UnityEngine;

/*
 * 	道具类
 */

public class NPCICPTitanDrug : NPCICPItemBase
{
    public float TimeLong;
    float timer = 0;
    bool end = true;
    public NPCICPTitanDrug(float _effectValue) : base((int)GameLogicNew.ItemLogic.ItemType.ICPTitanDrug, _effectValue)
    {
        TimeLong = _effectValue;
        end = true;
        timer = 0;
    }
    public override void BeginItem(PKControl _pk)
    {
        base.BeginItem(_pk);
        if (pkControl.CurSkill.CurSkillType.Equals(SkillType.MoreTime4Item))
        {
            TimeLong = ((NPCSkillMoreTime4Item)pkControl.CurSkill).UseMoreTime4ItemSkill(TimeLong);
        }
        pkControl.BeInTitan = true;
        end = false;
    }

    public void AddCondition(float _deltaCondition)
    {
        // Lengthens only this item's countdown; BeInTitan is not touched until Update ends the
        // item.
        TimeLong += _deltaCondition;
    }

    public override void Update()
    {
        if (end)
            return;
        timer += Time.deltaTime;
        // Other code clearing BeInTitan also ends the item; for example, with a 4-second duration
        // cleared at 2 seconds, the item finishes on the following frame.
        if (timer > TimeLong || pkControl.BeInTitan == false)
        {
            timer = 0;
            end = true;
            pkControl.BeInTitan = false;
        }
    }

    public bool IsFinish()
    {
        return end;
    }
}
