/// <summary>
/// The player's saved values, kept encoded through PGPlayerPrefs so that they survive a restart.
/// </summary>
public class LocalInfoLogic
{
    public static readonly LocalInfoLogic m_pIns = new LocalInfoLogic();

    public int GetInt(string _key, int _default)
    {
        return PGPlayerPrefs.GetInt(_key, _default);
    }

    public void SetInt(string _key, int _value)
    {
        PGPlayerPrefs.SetInt(_key, _value);
    }

    public string GetString(string _key, string _default)
    {
        return PGPlayerPrefs.GetString(_key, _default);
    }

    public void SetString(string _key, string _value)
    {
        PGPlayerPrefs.SetString(_key, _value);
    }
}
