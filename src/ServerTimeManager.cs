using System;
using UnityEngine;

/// <summary>
/// Hears the server's date (ServerTime) and tells OnDateChangeEvent when it is another day than the
/// one last seen, also across restarts.
/// </summary>
public class ServerTimeManager : MonoBehaviour
{
    public static event Action<DateTime> OnDateChangeEvent;

    /// <summary>
    /// The last server date seen, as yyyy-MM-dd ("" before the first).
    /// </summary>
    public static string Today
    {
        get { return LocalInfoLogic.m_pIns.GetString("ServerDate", string.Empty); }
    }

    void OnEnable()
    {
        ServerTime.OnGetServerTimeSuccess += onGetServerTime;
    }

    void OnDisable()
    {
        ServerTime.OnGetServerTimeSuccess -= onGetServerTime;
    }

    private void onGetServerTime(string[] _params)
    {
        DateTime now;
        if (!DateTime.TryParse(_params[0], out now))
        {
            return;
        }
        string today = now.ToString("yyyy-MM-dd");
        if (Today == today)
        {
            return;
        }
        LocalInfoLogic.m_pIns.SetString("ServerDate", today);
        if (OnDateChangeEvent != null)
        {
            OnDateChangeEvent(now.Date);
        }
    }
}
