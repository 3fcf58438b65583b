/// <summary>
/// Tells how restoring the bought items went.
/// </summary>
public class RestoreTip : PopTip
{
    public UILabel ResultTxt;

    public void Show(bool _state, bool _success)
    {
        ResultTxt.SetText(_success ? "恢复购买成功" : "恢复购买失败，请稍后再试");
        Show(_state);
    }
}
