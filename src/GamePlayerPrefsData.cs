/// <summary>
/// Saved flags that hold for one server day only.
/// </summary>
public class GamePlayerPrefsData
{
    public static GamePlayerPrefsData Instance = new GamePlayerPrefsData();

    /// <summary>
    /// 1 once today's month-card award is taken; 0 again on another server date.
    /// </summary>
    public int HaveGetTodayMonthPackage
    {
        get
        {
            return LocalInfoLogic.m_pIns.GetString("MonthPackageDate", string.Empty) == ServerTimeManager.Today
                ? LocalInfoLogic.m_pIns.GetInt("HaveGetTodayMonthPackage", 0) : 0;
        }
    }

    public void SethaveGetTodayMonthPackageValue(int _value)
    {
        LocalInfoLogic.m_pIns.SetInt("HaveGetTodayMonthPackage", _value);
        LocalInfoLogic.m_pIns.SetString("MonthPackageDate", ServerTimeManager.Today);
    }
}
