/// <summary>
/// The shared goal of a parent-and-child session, numbered from 1.
/// </summary>
public enum QinZiGameTarget
{
    MOREFRUIT = 1,
    MORENUMBER,
}
