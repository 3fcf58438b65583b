using System;
using UnityEngine;

/// <summary>
/// The daily login record: the day the login award was last taken, the days in a row it was taken
/// and the days in all.
/// </summary>
public class DayilyLoginLogic : MonoBehaviour
{
    public static DayilyLoginLogic m_pInstance;

    void Awake()
    {
        m_pInstance = this;
    }

    /// <summary>
    /// Days in a row the award was taken, up to the last one; a missed day starts again from 0.
    /// </summary>
    public int LogDaysInRow
    {
        get
        {
            string last = LocalInfoLogic.m_pIns.GetString("DailyLogDate", string.Empty);
            DateTime today;
            bool kept = last == ServerTimeManager.Today
                || DateTime.TryParse(ServerTimeManager.Today, out today) && last == today.AddDays(-1).ToString("yyyy-MM-dd");
            return kept ? LocalInfoLogic.m_pIns.GetInt("DailyLogDaysInRow", 0) : 0;
        }
    }

    public int LogDaysInAll
    {
        get { return LocalInfoLogic.m_pIns.GetInt("DailyLogDaysInAll", 0); }
    }

    /// <summary>
    /// True until today's award is taken (days are the server's).
    /// </summary>
    public bool whetherShowDailyLog()
    {
        return ServerTimeManager.Today != string.Empty && LocalInfoLogic.m_pIns.GetString("DailyLogDate", string.Empty) != ServerTimeManager.Today;
    }

    public void TakeTodayAward()
    {
        LocalInfoLogic.m_pIns.SetInt("DailyLogDaysInRow", LogDaysInRow + 1);
        LocalInfoLogic.m_pIns.SetInt("DailyLogDaysInAll", LogDaysInAll + 1);
        LocalInfoLogic.m_pIns.SetString("DailyLogDate", ServerTimeManager.Today);
    }
}
