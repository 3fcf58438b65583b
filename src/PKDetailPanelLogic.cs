/*
 * Adds navigation back to the previous panel, and on Awake refreshes the UI under refreshRootObj
 * whenever this panel's TweenPosition finishes.
 */
using UnityEngine;

public class PKDetailPanelLogic : BaseWin
{
    [SerializeField]
    private GameObject refreshRootObj;

    private void Awake()
    {
        init();
    }

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }

    private void init()
    {
        EventDelegate.Add(
            this.GetComponent<TweenPosition>().onFinished,
            () => { PopPackageLogic.m_pIns.CallBack_RefreshUI(refreshRootObj); });
    }
}
