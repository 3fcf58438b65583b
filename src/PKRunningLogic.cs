using UnityEngine;

/// <summary>
/// The PK round being played: the mode flag, the room, round and theme, and the round's road. A
/// round ends when the player or the rival reaches the road's end, or at a death.
/// </summary>
public class PKRunningLogic : MonoBehaviour
{
    public static PKRunningLogic m_pIns;

    /// <summary>Set from a room's entry until the player leaves the PK screens.</summary>
    public bool BeInPKModel;
    /// <summary>Set from the round's start until it ends.</summary>
    public bool IsRunning;
    public float RoadDistance { get; private set; }
    /// <summary>
    /// How many numbers, from 0, the road's number items switch through: 0, 1, 2 in PK; outside PK
    /// they do not switch (0).
    /// </summary>
    public int RoadNum2Change { get; private set; }

    void Awake()
    {
        m_pIns = this;
    }

    public int CurModelID
    {
        get { return PKLogic.m_pIns.PKProgressInfoObj.CurModelID; }
    }

    public int TurnID
    {
        get { return PKLogic.m_pIns.PKProgressInfoObj.TurnID; }
        set { PKLogic.m_pIns.PKProgressInfoObj.TurnID = value; }
    }

    public int ThemeID
    {
        get { return PKLogic.m_pIns.CurRecord.ThemeID; }
    }

    /// <summary>
    /// Starts the round: its road, the player's hero in the history, the rival's run, the bar.
    /// </summary>
    public void SetRoadDistance()
    {
        RoadDistance = PKLogic.m_pIns.CurTurnConfig.Distance;
        PKLogic.m_pIns.PKHistoryInfo.StartPK(GameRunningData.m_pIns.CurHeroType);
        PKControl.m_pIns.StartRun();
        PKProgressbar.m_pIns.PKInit();
        IsRunning = true;
    }

    public void SetRoadNum2Change()
    {
        RoadNum2Change = 3;
    }

    public void RestoreRoadNum2Change()
    {
        RoadNum2Change = 0;
    }

    void Update()
    {
        if (IsRunning && !GameUIController.m_pIns.m_PauseGame
            && (RoleRunLogic.m_pIns.CurStatisticsInfo.Length >= RoadDistance || PKControl.m_pIns.Length >= RoadDistance))
        {
            EndRound(PKEND_TYPE.Finish);
        }
    }

    /// <summary>
    /// Ends the round without a revive offer; the comparison follows.
    /// </summary>
    public void EndRound(PKEND_TYPE _endType)
    {
        IsRunning = false;
        GameUIController.m_pIns.EnterDeath(DEATH_TYPE.DType_BLOCK, _endType);
    }
}
