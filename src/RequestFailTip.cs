/// <summary>
/// Tells that a request to the server failed.
/// </summary>
public class RequestFailTip : PopTip
{
    public void Invoke_CloseRequestFailTip()
    {
        popPackageLogic.Invoke_CloseRequestFailTip();
    }
}
