using UnityEngine;

/// <summary>
/// The PK entrance: the four rooms (RoomInfo, room ID - 1), their prices and the PK in progress.
/// </summary>
public class PKEntrancePanelLogic : BaseWin
{
    public static PKEntrancePanelLogic m_pIns;

    public PKRoomInfo[] RoomInfo;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// The entrance's button on the title.
    /// </summary>
    public void Invoke_Open()
    {
        Init();
        UILogic.m_pIns.BringIn(PANEL_NAME.PKENTERANCEPANEL);
    }

    /// <summary>
    /// Back at the entrance the player is out of the PK rounds.
    /// </summary>
    public void Init()
    {
        PKRunningLogic.m_pIns.BeInPKModel = false;
        foreach (PKRoomInfo room in RoomInfo)
        {
            room.Refresh();
        }
        ShowPKProgress();
    }

    public void ShowPKProgress()
    {
        foreach (PKRoomInfo room in RoomInfo)
        {
            room.ShowProgress();
        }
    }

    /// <summary>
    /// Into the bracket of the room in progress.
    /// </summary>
    public void EnterModel()
    {
        PKRunningLogic.m_pIns.BeInPKModel = true;
        UILogic.m_pIns.RegistPanel(PANEL_NAME.PKTREEVIEWPANEL, "PKTreeViewPanel");
        PKTreeViewPanelLogic.m_pIns.Init(false);
        UILogic.m_pIns.BringIn(PANEL_NAME.PKTREEVIEWPANEL);
    }

    /// <summary>
    /// Back to the title, where the entrance's button is.
    /// </summary>
    public void Invoke_Return()
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
    }
}
