/*
 * Holds a monster's AI type and object, with empty overridable animation and action hooks.
 */
using UnityEngine;

public class AIBase
{
	public AIBase(MonsterAIType _aiType, GameObject _monster)
	{
		AIType = _aiType;
		Monster = _monster;
	}
	
	public virtual void PlayAnim(){}
	public virtual void DoAction(){}
	
	
	public MonsterAIType AIType;
	public GameObject Monster;
	
	public bool StartAction = true;
}
