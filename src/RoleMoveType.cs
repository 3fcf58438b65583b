/// <summary>
/// Selects how the hero moves; RoleControl starts its mover with Forward.
/// </summary>
public enum RoleMoveType
{
    Forward,
    FollowPoint,
}
