/// <summary>
/// Which icon of an award to dress: MAIN is its full-size icon.
/// </summary>
public enum ATTACHICON_TYPE
{
    MAIN,
}
