/*
 * Moves the role by the given step each update and keeps the resulting collision flags; rotation
 * uses the base class's empty logic.
 */
using UnityEngine;

public class RoleMoveForward : RoleMoveBase
{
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
	}	
	#endregion
}
