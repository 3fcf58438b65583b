/// <summary>
/// The phone types the pay SDK's GetMobileType answers; 1 is an ordinary phone.
/// </summary>
public static class MOBILE_CHANNEL
{
    public const int BLACKSHARK = 2;
}
