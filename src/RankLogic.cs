/*
 * Tracks the player's best leaderboard rank and the role used for it, storing both through
 * LocalInfoLogic. After a run, WhetherRankingRise moves BestRank up past each configured entry the
 * score beats and keeps the old rank in LastRank. AcceptRankRiseAward then pays the award for
 * every rank gained.
 */
using UnityEngine;

/// <summary>
/// 排行榜逻辑
/// </summary>
public class RankLogic : MonoBehaviour
{
    public static RankLogic m_pIns;
    /// <summary>
    /// 强制展示排行榜
    /// </summary>
    public bool ForceSeeRank;
    private int bestRank;
    private int bestRole;
    /// <summary>
    /// 玩家最好的排名
    /// </summary>
    public int LastRank = 10;
    /// <summary>
    /// 初始排名
    /// </summary>
    private static int INITIALRANKING = 6;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// 玩家最好排名
    /// </summary>
    public int BestRank
    {
        get { return bestRank; }
        set
        {
            // Only a real change is saved and sets ForceSeeRank.
            if (value != bestRank)
            {
                bestRank = value;
                LocalInfoLogic.m_pIns.SetInt("BestRank", value);
                ForceSeeRank = true;
            }
        }
    }
    /// <summary>
    /// 玩家最好排名时使用的角色
    /// </summary>
    public int BestRole
    {
        get { return bestRole; }
        set
        {
            bestRole = value;
            LocalInfoLogic.m_pIns.SetInt("BestRole", value);
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Missing stored values default to rank 6 and role 1. Because bestRank starts at 0, this
        // assignment usually sets ForceSeeRank, so the flag is cleared last.
        BestRank = LocalInfoLogic.m_pIns.GetInt("BestRank", INITIALRANKING);
        BestRole = LocalInfoLogic.m_pIns.GetInt("BestRole", 1);
        LastRank = BestRank;
        ForceSeeRank = false;
    }

    /// <summary>
    /// 检测排名是否上升
    /// </summary>
    public void WhetherRankingRise()
    {
        int playerScore = RoleRunLogic.m_pIns.CurStatisticsInfo.Score;
        LastRank = BestRank;
        // Rank 1 is the top, so there is nothing to climb.
        if (BestRank <= 1) return;
        // Ranks are 1-based and rank r sits at list index r-1, so index BestRank - 2 is the entry
        // just above. From rank 6, a score beating indices 4 and 3 but not 2 ends at rank 4; each
        // step saves through the setter.
        while (playerScore > RankInfo.RankConfigLst[BestRank - 2].Score)
        {
            BestRank = BestRank - 1;
            if (BestRank <= 1) break;
        }
    }

    /// <summary>
    /// 获得排名奖励
    /// </summary>
    public void AcceptRankRiseAward()
    {
        // Should follow WhetherRankingRise and pays once per rank gained, from the entry above it.
        // LastRank 6 and BestRank 4 pay indices 4 and 3, and nothing is paid when they are equal.
        for (int rank = LastRank; rank > BestRank; rank--)
        {
            RankAward award = RankInfo.RankConfigLst[rank - 2].Award;
            GameRunningData.m_pIns.UpdateGold(award.Coin);
            GameRunningData.m_pIns.UpdateGem(award.Gem);
            // Items and chips are optional per award, while coins and gems are always granted.
            if (award.Item != null)
                for (int i = 0; i < award.Item.Length; i++)
                    ItemClassManager.m_pIns.ItemRunningObj.GetItem(award.Item[i].DType, award.Item[i].DCount, true);
            if (award.ChipObj != null)
                GameRunningData.m_pIns.CollectionManager.GetItem((StudyItemType)award.ChipObj.CType, award.ChipObj.CCount);
        }
    }
}
