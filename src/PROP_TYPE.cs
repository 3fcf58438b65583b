/// <summary>
/// The props that PropBase counts.
/// </summary>
public enum PROP_TYPE
{
    DOUBLE_COIN,
    DOUBLE_SOUL,
    BOOST_AHEAD,
}
