/// <summary>
/// Values shared by the run's objects.
/// </summary>
public static class Common
{
    /// <summary>Layer of coins, which the hero's shadow ignores.</summary>
    public const int COIN_LAYER = 8;
    /// <summary>Distance between two lanes; lanes are at -1, 0 and 1 times this.</summary>
    public const float LANE_WIDTH = 2f;
}
