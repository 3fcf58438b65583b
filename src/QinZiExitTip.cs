/// <summary>
/// Asks whether to leave the parent-child game under way.
/// </summary>
public class QinZiExitTip : PopTip
{
    QinZiPanelLogic qinZiPanelLogic;

    public void Init(QinZiPanelLogic _qinZiPanelLogic)
    {
        qinZiPanelLogic = _qinZiPanelLogic;
    }

    public void Invoke_QinZiExitYes()
    {
        qinZiPanelLogic.Invoke_QinZiExitYes();
    }

    public void Invoke_QinZiExitNo()
    {
        qinZiPanelLogic.InvokeQinZiExitNo();
    }
}
