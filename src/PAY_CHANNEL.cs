/// <summary>
/// The pay channel ALBERIXManager uses: the App Store, Google Play, or the Android pay SDK of the
/// three networks.
/// </summary>
public enum PAY_CHANNEL
{
    PC_APPLE,
    PC_GOOGLE,
    PC_THREENET,
}
