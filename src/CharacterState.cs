/// <summary>
/// The hero's movement states: running, jumping or dead.
/// </summary>
public enum CharacterState
{
    Running,
    Jumping,
    Dead,
}
