/*
 * Moves the role by the given step and, for rotation, points RoleControl's MoveDirection at a
 * target transform. GetFollowPoint must set that target before CalRotateLogic runs, since
 * _pointTrans starts null.
 */
using UnityEngine;

public class RoleMoveFollowPoint : RoleMoveBase
{
	Transform	_pointTrans;
	#region life cycle

	public override void Init(RoleControl	manager, RoleMoveType roleMoveType)
	{
		base.Init(manager, roleMoveType);
	}
	
	public override void Update( Vector3 moveStep )
	{	
		base.Update(moveStep);

		_collisionFlags = _charCtrl.Move( moveStep );
	}

	public override void CalRotateLogic()
	{
		base.CalRotateLogic();
			// Not normalized: the vector's length equals the distance to the point, for example 5
			// when the point is 5 units ahead.
			RoleControl.m_pIns.MoveDirection = _pointTrans.position - RoleControl.m_pIns.transform.position;
			Debug.LogError("CalRotateLogic " + _pointTrans.name + " : " +  _pointTrans.position + "\tRoleCon " + RoleControl.m_pIns.transform.position);
	}
	
	public void	GetFollowPoint(Transform pointTrans)
	{
		_pointTrans = pointTrans;
	}

	#endregion
}
