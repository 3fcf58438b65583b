/// <summary>
/// The award for climbing the ranking: AwardShow adds up what the ranks climbed pay, while the
/// climb animates; ShowRankUpAward then pops it with the new rank.
/// </summary>
public class RankAwardTip : PopTip
{
    public UILabel RankTxt;
    public UILabel AwardTxt;

    public void AwardShow(int _lastRank, int _bestRank)
    {
        int coin = 0, gem = 0;
        for (int i = _lastRank; i > _bestRank; i--)
        {
            RankAward award = RankInfo.RankConfigLst[i - 2].Award;
            coin += award.Coin;
            gem += award.Gem;
        }
        AwardTxt.SetText("金币X" + coin + " 棒棒糖X" + gem);
        this.gameObject.SetActive(false);
    }

    public void ShowRankUpAward(int _bestRank, string _rankName)
    {
        RankTxt.SetText("恭喜升至第" + _bestRank + "名：" + _rankName);
        Show(true);
    }

    public void Invoke_RankAwardOK()
    {
        Show(false);
        RankPanelLogic.m_pIns.Invoke_RankAwardOK();
    }
}
