/// <summary>
/// A tutorial step's phase: READY before it starts and after it ends, PREPARE while its timed tips
/// play, DOING while the player does the move.
/// </summary>
public enum TUTORIAL_STATE
{
    READY,
    PREPARE,
    DOING,
}
