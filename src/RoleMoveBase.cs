/*
 * Base class for movement strategies that RoleControl drives each frame. Init must run before
 * Update, because it stores the manager and the CharacterController taken from the manager's
 * object.
 */
using UnityEngine;

public class RoleMoveBase
{
	protected	RoleControl	_manager;				
	protected	CharacterController	_charCtrl;							
	protected	CollisionFlags		_collisionFlags;			
	protected	RoleMoveType		_roleMoveType;				

	/// <summary>
	/// Holds the flags returned by the last Move call, or none if no subclass has moved yet.
	/// </summary>
	public		CollisionFlags	CollisionFlags{get{return _collisionFlags;}}
	public		RoleMoveType	RoleMoveType{get{return _roleMoveType;}}

	#region life cycle
	public virtual void Init(RoleControl	manager, RoleMoveType roleMoveType)
	{
		_manager = manager;
		_roleMoveType = roleMoveType;
		_charCtrl = _manager.GetComponent<CharacterController>();
	}
	
	public virtual void Update( Vector3 moveStep ){}	
	public virtual void CalRotateLogic(){}
	#endregion
}
