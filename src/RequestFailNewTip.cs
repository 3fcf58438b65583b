/// <summary>
/// Tells why a request failed, in the words the caller gives.
/// </summary>
public class RequestFailNewTip : PopTip
{
    public UILabel ContentTxt;

    public void SetContent(string _str)
    {
        ContentTxt.SetText(_str);
    }

    public void Invoke_CloseRequestFail()
    {
        popPackageLogic.Invoke_CloseRequestFail();
    }
}
