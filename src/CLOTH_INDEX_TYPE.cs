/// <summary>
/// A hero's suits, the first being the one it starts with.
/// </summary>
public enum CLOTH_INDEX_TYPE
{
    FIRST = 1,
    SECOND,
    THIRD,
    FOURTH,
    FIFTH,
}
