/// <summary>
/// Hands out the current platform's Android object: the pay channel's, which holds the game's
/// activity.
/// </summary>
public class AndroidManager
{
    public static AndroidManager Instance
    {
        get { return Singleton<AndroidManager>.Instance; }
    }

    /// <summary>
    /// Null when the pay channel has no Android side (Apple).
    /// </summary>
    public IAndroid CurAndroidObj
    {
        get { return ALBERIXManager.sharedInstance.payInfo as IAndroid; }
    }
}
