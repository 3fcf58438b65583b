/// <summary>
/// What a reward video is watched for (ALBERIXManager.DistributeIncentiveVideoAdv); the item
/// panel's videos pass 3 to 5 and the new-player package's 6.
/// </summary>
public enum IncentiveVideoAdvId
{
    AdvGold1000 = 1,
    AdvGem5 = 2,
    AdvItemBeginPanelPlaneRefreh = 3,
    AdvItemBeginPanelMoreHPRefresh = 4,
    AdvItemBeginPanelDashRefresh = 5,
    AdvNewPlayer = 6,
    AdvRandomMagicBox = 7,
    AdvCollectTodayAward = 8,
    AdvQuestionStart = 9,
    AdvBeginResurrect = 10,
}
