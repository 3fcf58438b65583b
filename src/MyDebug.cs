/// <summary>
/// The game's log: forwards to the engine's Debug. m_bStartTest is set once the iOS bridge starts.
/// </summary>
public class MyDebug
{
    public static bool m_bStartTest = false;

    public static void Log(object message)
    {
        UnityEngine.Debug.Log(message);
    }

    public static void LogError(object message)
    {
        UnityEngine.Debug.LogError(message);
    }
}
