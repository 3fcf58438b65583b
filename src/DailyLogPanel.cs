/*
 * Drives the daily login panel. ShowDailyLog picks today's award from the seven-entry dayAwards
 * table by the login streak and fills the labels. The get button pays that award and records the
 * day through DayilyLoginLogic. When the ad strategy allows it, a second payment of the same award
 * is offered behind a video. A non-VIP then goes straight to the add-up check, which pays extra
 * gems on every seventh total login.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily login award: one award a day in a round of seven (by the days in a row), taken once a
/// day and doubled after a watched video; every seventh login in all also pays the add-up award.
/// </summary>
public class DailyLogPanel : BaseWin
{
    public static DailyLogPanel m_pIns;
    /// <summary>
    /// Indexed by the streak modulo its length, so entry 0 is day one; with 8 days in a row the
    /// index is 1, giving 1000 coins and the day label 2.
    /// </summary>
    static readonly KeyValuePair<ChipType, int>[] dayAwards =
    {
        new KeyValuePair<ChipType, int>(ChipType.Coin, 500), new KeyValuePair<ChipType, int>(ChipType.Coin, 1000),
        new KeyValuePair<ChipType, int>(ChipType.Gem, 5), new KeyValuePair<ChipType, int>(ChipType.Coin, 2000),
        new KeyValuePair<ChipType, int>(ChipType.Gem, 10), new KeyValuePair<ChipType, int>(ChipType.Coin, 5000),
        new KeyValuePair<ChipType, int>(ChipType.Gem, 20),
    };
    const int addUpDays = 7;
    const int addUpGems = 50;

    public UILabel DayTxt;
    public UISprite AwardIcon;
    public UILabel AwardTxt;
    public GameObject GetBtn;
    public GameObject DoubleBtn;
    public GameObject AddUpAwardPop;
    public UILabel AddUpTxt;
    KeyValuePair<ChipType, int> todayAward;

    void Awake()
    {
        m_pIns = this;
    }

    public void ShowDailyLog()
    {
        // Read before today's take is recorded, so a streak of 0 shows the first entry, and a
        // missed day falls back to it.
        int day = DayilyLoginLogic.m_pInstance.LogDaysInRow % dayAwards.Length;
        todayAward = dayAwards[day];
        DayTxt.SetText("第" + (day + 1) + "天");
        AwardIcon.spriteName = IconTool.GetIconName(todayAward.Key);
        AwardTxt.SetText("X" + todayAward.Value);
        GetBtn.SetActive(true);
        DoubleBtn.SetActive(false);
        AddUpAwardPop.SetActive(false);
    }

    /// <summary>
    /// A VIP gets the tier's daily award first; PopPackageLogic shows the add-up award after it.
    /// </summary>
    public void Invoke_GetTodayAward()
    {
        // Uses the todayAward that ShowDailyLog chose, so ShowDailyLog must run first; the award
        // is paid before the day is recorded.
        GameRunningData.m_pIns.AcceptReward(todayAward.Key, todayAward.Value);
        DayilyLoginLogic.m_pInstance.TakeTodayAward();
        GetBtn.SetActive(false);
        // The double button appears only when the ad strategy reports that a video is available.
        DoubleBtn.SetActive(Singleton<ADStrategy>.Instance.isVideoRevive());
        SoundController.m_pIns.PlaySoundByName("GetProp", false);
        if (Singleton<VipRunningData>.Instance.CurVipLevel == 0)
        {
            ShowAddUpLogAwardPop();
        }
        else
        {
            PopPackageLogic.m_pIns.ShowDailyGetAwardPanel(true);
        }
    }

    public void Invoke_DoubleTodayAward()
    {
        // Only asks for the incentive video under the AdvCollectTodayAward id; this method pays
        // nothing itself.
        ALBERIXManager.sharedInstance.DistributeIncentiveVideoAdv((int)IncentiveVideoAdvId.AdvCollectTodayAward);
    }

    public void DoubleTodayAward()
    {
        // Pays the same type and amount again, so the day's total becomes twice the table value.
        GameRunningData.m_pIns.AcceptReward(todayAward.Key, todayAward.Value);
        DoubleBtn.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("GetProp", false);
    }

    public void ShowAddUpLogAwardPop()
    {
        int days = DayilyLoginLogic.m_pInstance.LogDaysInAll;
        // A total that is not a multiple of seven pays nothing; at 14 days in all, 14 % 7 is 0, so
        // 50 gems are added and the pop-up shows.
        if (days % addUpDays != 0)
        {
            return;
        }
        GameRunningData.m_pIns.UpdateGem(addUpGems);
        AddUpTxt.SetText("累计登录" + days + "天，奖励棒棒糖X" + addUpGems);
        AddUpAwardPop.SetActive(true);
    }

    public void Invoke_CloseAddUpAwardPop()
    {
        AddUpAwardPop.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    public void Invoke_Close()
    {
        UILogic.m_pIns.BringLastPanelIn();
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }
}
