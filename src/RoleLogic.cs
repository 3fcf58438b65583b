/*
 * Forwards role actions such as fever, damage, death, items and item-spawn checks to
 * RoleRunLogic.m_pIns. LogicInfoInit must run first: it fills the attack index used by
 * GetAttackAnim, along with the role's position transform and animation event component.
 */
using UnityEngine;
public enum DEATH_TYPE
{
	DType_BLOCK,
	DType_FALL,
	DType_MUD,
	DType_BC
};

public class RoleLogic : MonoBehaviour
{
	public static RoleLogic m_pIns = null;
	private	int	m_Attack;
	[HideInInspector]
	public	Transform		m_CurrentRolePosTransform;	
	[HideInInspector]
	public	RoleAnimEvent	m_CurrentAnimEvent;
	
	void Awake()
	{
		m_pIns = this;
	}
	
	public void LogicInfoInit()
	{
		// The ref arguments let RoleRunLogic assign both public fields, while the return value
		// becomes the attack index.
		m_Attack = RoleRunLogic.m_pIns.LogicInfoInit( ref m_CurrentRolePosTransform, ref m_CurrentAnimEvent ) ;
	}

	public void AddFever(){
		RoleRunLogic.m_pIns.AddFever();
	}
	public void SetFeverValue(int num)
	{
		RoleRunLogic.m_pIns.CurStatisticsInfo.SetFever(num);
	}
	
	/// <summary>
	/// A hit removes one HP unless the caller passes another amount.
	/// </summary>
	public void BeAttack( DEATH_TYPE inDeathType ,int _hitHP=1){
        RoleRunLogic.m_pIns.BeAttack( inDeathType ,_hitHP);
	}
	
	public void EnterDeath(){
		RoleRunLogic.m_pIns.EnterDeath();
	}
	
	public string GetAttackAnim(){
		return RoleRunLogic.m_pIns.GetAttackAnimName(m_Attack);
	}
	
	public void AddItem(int type){
		RoleRunLogic.m_pIns.AddItem(type);
	}

    public bool BeCanCreateItem(int roadID)
    {
       return  RoleRunLogic.m_pIns.BeCanCreateItem(roadID);
    }
	
}
