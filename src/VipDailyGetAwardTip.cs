/// <summary>
/// Shows the start items a VIP tier gives each day.
/// </summary>
public class VipDailyGetAwardTip : PopTip
{
    public UILabel TitleTxt;
    public UILabel AwardTxt;

    public void ShowVipAward(int _vipLevel)
    {
        TitleTxt.SetText("VIP" + _vipLevel + "每日奖励");
        string text = string.Empty;
        // Each award adds "name" + "X" + count + a space, and the last space is trimmed: awards of
        // 3 and 1 give "<name a>X3 <name b>X1".
        foreach (var award in Singleton<VipManager>.Instance.GetVipByLevel(_vipLevel).AwardMap)
        {
            text += ItemClassManager.m_pIns.GetItemName(award.Key) + "X" + award.Value + " ";
        }
        AwardTxt.SetText(text.Trim());
        Show(true);
    }

    /// <summary>
    /// Closing is left to popPackageLogic; the tip does not hide itself here.
    /// </summary>
    public void Invoke_CloseDailyGetAwardPanel()
    {
        popPackageLogic.Invoke_CloseDailyGetAwardPanel();
    }
}
