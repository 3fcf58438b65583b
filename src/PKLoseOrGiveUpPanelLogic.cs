using UnityEngine;

/// <summary>
/// The end of a room without the title, a round lost or the room given up: the awards taken away
/// (the round's), the round's win award missed and the champion's; the first are granted and the
/// room's PK closes.
/// </summary>
public class PKLoseOrGiveUpPanelLogic : BaseWin
{
    public static PKLoseOrGiveUpPanelLogic m_pIns;

    public GameObject LoseTitle;
    public GameObject GiveUpTitle;
    public UISprite[] AwardIcon;
    public UILabel[] AwardTxt;
    public UISprite[] WinAwardIcon;
    public UILabel[] WinAwardTxt;
    public UISprite[] ChampionAwardIcon;
    public UILabel[] ChampionAwardTxt;

    void Awake()
    {
        m_pIns = this;
    }

    public void InitShow(bool _lose, string[] _awardsThisTurn, string[] _awardsWin, string[] _awardsModel)
    {
        LoseTitle.SetActive(_lose);
        GiveUpTitle.SetActive(!_lose);
        showAwards(AwardIcon, AwardTxt, _awardsThisTurn);
        showAwards(WinAwardIcon, WinAwardTxt, _awardsWin);
        showAwards(ChampionAwardIcon, ChampionAwardTxt, _awardsModel);

        PKLogic.m_pIns.AcceptAwards(_awardsThisTurn);
        PKLogic.m_pIns.NPCReset(true);
        PKEntrancePanelLogic.m_pIns.RoomInfo[PKRunningLogic.m_pIns.CurModelID - 1].CloseThisModel();
        PKLogic.m_pIns.PKProgressInfoObj.SetFinish();
        PKLogic.m_pIns.PKHistoryInfo.ClearHistoryRecord();
    }

    /// <summary>
    /// One slot per "type:count" award; an empty award hides its slot.
    /// </summary>
    private void showAwards(UISprite[] _icons, UILabel[] _txts, string[] _awards)
    {
        string[] awards = PKLogic.m_pIns.CorrectAward(_awards);
        for (int i = 0; i < _icons.Length; i++)
        {
            bool has = i < awards.Length && awards[i] != string.Empty;
            _icons[i].gameObject.SetActive(has);
            if (has)
            {
                string[] pair = awards[i].Split(':');
                MailAwardIconTools.m_pIns.SetSprite(ref _icons[i], pair[0].Convert2EnumType<ChipType>(), ATTACHICON_TYPE.MAIN);
                _txts[i].SetText("X" + pair[1]);
            }
        }
    }

    public void Invoke_Return()
    {
        PKEntrancePanelLogic.m_pIns.Init();
        UILogic.m_pIns.BringIn(PANEL_NAME.PKENTERANCEPANEL);
    }
}
