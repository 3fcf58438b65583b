/// <summary>
/// The account the player signed in with through the device's login (QQ, WeChat or guest), kept in
/// the saved prefs.
/// </summary>
public class UserAccount
{
    public static UserAccount Instance = new UserAccount();

    public string UID
    {
        get { return LocalInfoLogic.m_pIns.GetString("UserID", string.Empty); }
    }

    public string UName
    {
        get { return LocalInfoLogic.m_pIns.GetString("UserName", string.Empty); }
    }

    public bool IsRegisted
    {
        get { return UID != string.Empty; }
    }

    /// <summary>
    /// Takes the device's login answer "SUCCESS;PLATFORM;USER_ID;USER_NAME"; any other answer
    /// keeps the account as it was.
    /// </summary>
    public void OnLoginResult(string _result)
    {
        string[] _arr = _result.Split(';');
        if (_arr.Length < 4 || _arr[0] != "SUCCESS")
        {
            return;
        }
        LocalInfoLogic.m_pIns.SetString("UserID", _arr[2]);
        LocalInfoLogic.m_pIns.SetString("UserName", _arr[3]);
    }
}
