using UnityEngine;

/// <summary>
/// The bracket of the room in progress: the rivals of its three rounds (round 1 is TurnID 3), the
/// rounds won and the current round's theme; starts the round, gives the room up, or crowns the
/// champion.
/// </summary>
public class PKTreeViewPanelLogic : BaseWin
{
    public static PKTreeViewPanelLogic m_pIns;

    public UISprite RoomIcon;
    public UISprite[] RivalIcon;
    public GameObject[] WinMark;
    public UILabel ThemeName;
    public UILabel ThemeDesc;
    public GameObject StartBtn;
    public GameObject GiveUpBtn;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// Draws the bracket; _champion after the last round is won: the champion screen shows.
    /// </summary>
    public void Init(bool _champion)
    {
        if (!_champion)
        {
            PKLogic.m_pIns.PrepareTurn();
            PKLogic.ThemeInfo theme = PKLogic.m_pIns.GetThemeInfo(PKRunningLogic.m_pIns.ThemeID);
            ThemeName.SetText(theme.Name);
            ThemeDesc.SetText(theme.Desc);
        }
        RoomIcon.spriteName = IconTool.GetChampionIconName(PKRunningLogic.m_pIns.CurModelID);
        for (int i = 0; i < RivalIcon.Length; i++)
        {
            PKLogic.HistoryRecord record;
            bool met = PKLogic.m_pIns.PKHistoryInfo.HistoryMap.TryGetValue(PKLogic.FirstTurn - i, out record);
            RivalIcon[i].gameObject.SetActive(met);
            WinMark[i].SetActive(met && record.Win);
            if (met)
            {
                RivalIcon[i].spriteName = IconTool.GetRoleIconName(record.NPCType);
            }
        }
        StartBtn.SetActive(!_champion);
        GiveUpBtn.SetActive(!_champion);
        PKChampingPanel.m_pIns.gameObject.SetActive(_champion);
        if (_champion)
        {
            PKChampingPanel.m_pIns.InitShow();
        }
    }

    /// <summary>
    /// To the character screen, to pick the hero and start the round.
    /// </summary>
    public void Invoke_StartPK()
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PKTREEVIEWPANEL);
    }

    /// <summary>
    /// Leaves the room with the award of the round reached.
    /// </summary>
    public void Invoke_GiveUp()
    {
        int model = PKRunningLogic.m_pIns.CurModelID;
        int turn = PKRunningLogic.m_pIns.TurnID;
        UILogic.m_pIns.RegistPanel(PANEL_NAME.PKLOSEORGIVEUPPANEL, "PKLoseOrGiveUpPanel");
        PKLoseOrGiveUpPanelLogic.m_pIns.InitShow(false, PKLogic.m_pIns.GetAward(model, turn, false),
            PKLogic.m_pIns.GetAward(model, turn, true), PKLogic.m_pIns.GetAward(model, 1, true));
        UILogic.m_pIns.BringIn(PANEL_NAME.PKLOSEORGIVEUPPANEL);
    }

    /// <summary>
    /// Back to the entrance; the PK stays in progress there.
    /// </summary>
    public void Invoke_Return()
    {
        PKEntrancePanelLogic.m_pIns.Init();
        UILogic.m_pIns.BringIn(PANEL_NAME.PKENTERANCEPANEL);
    }
}
