using UnityEngine;

/// <summary>
/// The results of a run: score (and the best), distance, coins, kills; replay or return, share,
/// and the tutorial's forced trip to the upgrades.
/// </summary>
public class FinishPanelLogic : MonoBehaviour
{
    public static FinishPanelLogic m_pIns;
    public UILabel ScoreTxt, BestScoreTxt, DistanceTxt, CoinTxt, MonsterTxt, RestartGameTxt;
    public GameObject ReturnBtn, BuffObj, ShareBtn, ShareHighScorePanel;
    public float ShowTime = 1f;
    public float ForceRestartTime = 1f;

    /// <summary>Set when results were shown, until the character panel takes it.</summary>
    [HideInInspector] public bool IsFinishFlag;
    [HideInInspector] public int totalFruit, totalNumber;
    public bool CouldExitFinishPanel { get; private set; }
    public bool IsForceRestart { get; private set; }

    public int TotalDistance { get { return (int)RoleRunLogic.m_pIns.CurStatisticsInfo.Length; } }
    public int TotalCoin { get { return RoleRunLogic.m_pIns.CurStatisticsInfo.Gold; } }
    public int TotalMonster { get { return RoleRunLogic.m_pIns.CurStatisticsInfo.MonsterKill; } }

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// Shows the run's results, from when the game controller is up (not as the scene wakes).
    /// </summary>
    void OnEnable()
    {
        if (GameUIController.m_pIns == null) return;
        var info = RoleRunLogic.m_pIns.CurStatisticsInfo;
        ScoreTxt.SetText(info.Score);
        BestScoreTxt.SetText(Mathf.Max(info.Score, GameRunningData.m_pIns.SingleStatisticsInfo.Score));
        DistanceTxt.SetText((int)info.Length + "m");
        CoinTxt.SetText(info.Gold);
        MonsterTxt.SetText(info.MonsterKill);
        BuffObj.SetActive(GameRunningData.m_pIns.UseSuitSpecialEff(GameRunningData.m_pIns.CurHeroType, 2));
        IsFinishFlag = true;
        CouldExitFinishPanel = false;
        Invoke("couldExit", ShowTime);
        if (PKRunningLogic.m_pIns.BeInPKModel || QinZiLogic.m_pIns.IsInQinZiMode || TutorialManager.m_pIns.m_Enable) return;
        RankLogic.m_pIns.WhetherRankingRise();
        if (RankLogic.m_pIns.ForceSeeRank) RankPanelLogic.m_pIns.RankRiseChange();
    }

    private void couldExit()
    {
        CouldExitFinishPanel = true;
    }

    public void Reset()
    {
        CancelInvoke();
        IsForceRestart = false;
        CouldExitFinishPanel = false;
        ShareHighScorePanel.SetActive(false);
    }

    public void HidBuffObj()
    {
        BuffObj.SetActive(false);
    }

    public UILabel GetRestartGameTxt()
    {
        return RestartGameTxt;
    }

    public Transform GetReturnBtn()
    {
        return ReturnBtn.transform;
    }

    /// <summary>
    /// Plays again (a QinZi match goes on with its next game instead; a rise in the ranking is
    /// seen first).
    /// </summary>
    public void Invoke_RestartGame()
    {
        if (qinZiGoOn()) return;
        if (RankLogic.m_pIns.ForceSeeRank)
        {
            UILogic.m_pIns.RegistPanel(PANEL_NAME.RANK_PANEL, "RankPanel");
            UILogic.m_pIns.BringIn(PANEL_NAME.RANK_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.FINISH_PANEL);
            RankPanelLogic.m_pIns.EnterRankPanel(false);
            return;
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
        GameUIController.m_pIns._invoke_ReplayGame();
        MainPanelLogic.m_pIns.InitShow();
    }

    public void Invoke_Return()
    {
        if (qinZiGoOn()) return;
        GameUIController.m_pIns.ResetGame();
        UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
    }

    /// <summary>
    /// After a QinZi game: the next player's game, or the match's result after both.
    /// </summary>
    private bool qinZiGoOn()
    {
        if (!QinZiLogic.m_pIns.IsInQinZiMode) return false;
        QinZiLogic.m_pIns.RecordGrades();
        if (QinZiLogic.m_pIns.QinZiHaveFinishTwoGame())
        {
            QinZiLogic.m_pIns.GetFinallyResult();
            UILogic.m_pIns.BringIn(PANEL_NAME.QINZIRESULT_PANEL);
        }
        else
        {
            QinZiLogic.m_pIns.StartSecondGame();
            UILogic.m_pIns.BringIn(PANEL_NAME.QINZI_PANEL);
        }
        return true;
    }

    public void ShareCodeInit(string _enableShare)
    {
        ShareBtn.SetActive(_enableShare != "0");
    }

    public void ShareHighScorePanelShow()
    {
        ShareHighScorePanel.SetActive(true);
    }

    /// <summary>
    /// The tutorial takes the player from the results to the upgrades, with the new player's gift.
    /// </summary>
    public void ForceIntoUpgrade()
    {
        UpgradePanelLogic.m_pIns.InitShow();
        UILogic.m_pIns.BringIn(PANEL_NAME.UPGRADE_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.FINISH_PANEL);
        PopPackageLogic.m_pIns.LoadTip<NewPlayerPackageTip>("NewPlayerPackageTip").ShowNewPlayerPackage();
    }

    /// <summary>
    /// The forced upgrades are done: a new run starts shortly, and no more upgrades until then.
    /// </summary>
    public void ForceRestart()
    {
        IsForceRestart = true;
        Invoke("Invoke_RestartGame", ForceRestartTime);
    }
}
