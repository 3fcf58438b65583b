/// <summary>
/// The currencies: GOLD (coins; COIN is the same) and GEM (lollipops).
/// </summary>
public enum CURRENCY_TYPE
{
    GOLD = 0,
    GEM = 1,
    COIN = GOLD,
}
