/*
 * Plays the two-player mode, in which one player is the child and one the parent, and each runs in
 * turn toward a shared goal. It checks the goal screens, the live scores, the result screen and
 * its lottery payout, the exit prompt, and the rules that decide the winner. It also checks that
 * the options panel's music, sound and tutorial switches survive a restart, and it checks the
 * about page and logout. Most tests start from ToTitle, which gets a player past the tutorial and
 * the daily login award.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class QinZiOptionsTest : GameTest
{
    static QinZiLogic QZ => QinZiLogic.m_pIns;

    /// <summary>
    /// Every tap here is followed by a tenth of a second of frames, so the panel's response has run
    /// before the next assertion.
    /// </summary>
    static void Tap(string name, string method = null)
    {
        Host.Tap(name, method);
        Host.Wait(0.1f);
    }

    /// A player past the tutorial on the title, the day's login award taken.
    void ToTitle()
    {
        ToGame();
        GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(false);
        // This waits up to 50 × 0.1 = 5 seconds for the server date. If the date never arrives,
        // the stored date is the empty string.
        for (int i = 0; i < 50 && ServerTimeManager.Today == string.Empty; i++) Host.Wait(0.1f);
        LocalInfoLogic.m_pIns.SetString("DailyLogDate", ServerTimeManager.Today);
        // The restart reuses the prefs file, so the turned-off tutorial and the stored log date
        // both apply on the next start.
        Restart();
        ToGame();
    }

    /// Into the mode and its first goal, as the title's button and the rules' start do.
    void StartMatch()
    {
        ToTitle();
        Tap("QinZiBtn");
        Assert.Equal(QinZiConfig.RuleDesc, Text("Regulation/RegulationTxt"));
        Tap("QinZiPanel", "Invoke_StartQinZiGame");
        Assert.Equal("第一局", Text("Goal/GameNumberTxt"));
        Assert.Equal(QinZiConfig.GoalDescMap[QZ.ChildInfo.CurGoal].GoalStr, Text("GoalTxt"));
        Assert.Equal(QinZiConfig.WitchPlayDesMap[QZ.ChildInfo.IsChild].Desc1, Text("ParentOrChildTxt"));
    }

    /// The hero touches a pickup of that kind.
    static void Pickup(StudyItemType _type)
    {
        // The pickup is a bare StudyItem with no place on the track. Sending OnTriggerEnter with
        // the hero's collider runs its touch handler without any physics.
        var item = new GameObject("Pickup").AddComponent<StudyItem>();
        item.ItemType = _type;
        item.SendMessage("OnTriggerEnter", RoleControl.m_pIns.GetComponent<Collider>());
    }

    /// One player's run: into the run from the goal screen, the goal's pickups (and one of the other
    /// kind), a fatal hit without revive, and on from the results.
    static void PlayRun(int _goalItems, System.Action<int> _afterPickup = null)
    {
        Tap("QinZiPanel", "Invoke_ContinueIntoQinZiGame");
        Tap("CharacterPanel/StartBtn");
        Tap("StartBtn");
        Host.Wait(2f);
        // For a fruit goal the stray pickup is a number and the goal pickups are apples, and for a
        // number goal it is the reverse. The stray one comes first, so the scores checked per goal
        // pickup show that it did not count.
        bool fruit = QZ.ChildInfo.CurGoal == QinZiGameTarget.MOREFRUIT;
        Pickup(fruit ? StudyItemType.Number1 : StudyItemType.Apple);
        for (int i = 1; i <= _goalItems; i++)
        {
            Pickup(fruit ? StudyItemType.Apple : StudyItemType.Number1);
            _afterPickup?.Invoke(i);
        }
        // A hit of 99 from a block ends the run.
        RoleRunLogic.m_pIns.ReduceHP(DEATH_TYPE.DType_BLOCK, 99);
        Host.Wait(1f);
        // This taps Mask up to 5 times, stopping once the revive prompt shows or the mask is gone.
        // The next tap on NoBtn then declines the revive.
        for (int i = 0; i < 5 && !Shown("ResurrectTip") && Shown("Mask"); i++) Tap("Mask");
        Tap("NoBtn");
        Host.Wait(2f);
        Tap("ReturnBtn");
    }

    [Fact]
    public void BothRunTowardOneGoalTheResultNamesTheWinnerAndTheLotteryPays()
    {
        StartMatch();
        bool childFirst = QZ.ChildInfo.IsChild;
        // The first player takes 2 goal pickups, and after the n-th one the live score must read
        // n.
        PlayRun(2, n => Assert.Equal(n.ToString(), Text("LatterScore")));

        Assert.Equal(PANEL_NAME.QINZI_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal("第二局", Text("GameNumberTxt"));
        Assert.Equal(QinZiConfig.WitchPlayDesMap[!childFirst].Desc1, Text("ParentOrChildTxt"));
        // The second player sees the first player's 2 as the score to beat. ExceedPic shows only
        // once the third pickup passes it, so 1 and 2 do not show it.
        PlayRun(3, n =>
        {
            Assert.Equal("2", Text("FormerScore"));
            Assert.Equal(n == 3, Shown("ExceedPic"));
        });

        Assert.Equal(PANEL_NAME.QINZIRESULT_PANEL, UILogic.m_pIns.CurPanelName);
        // With 3 against 2 the second player wins, so ChildWin holds exactly when the child played
        // second.
        Assert.Equal(!childFirst, QZ.ChildWin);
        Assert.Equal("2", Text("FormerResultNumber"));
        Assert.Equal("3", Text("LatterResultNumber"));
        Assert.True(Shown("FormerPic1") && Shown("LatterPic2") && !Shown("FormerPic2"));
        Assert.Equal(QinZiConfig.IsChildWinAbideMap[QZ.ChildWin], Text("AwardAbide"));
        Assert.Equal(RolePropertyManager.m_pIns.GetRoleName(QZ.ChildInfo.RoleType), Text(childFirst ? "FormerRoleName" : "LatterRoleName"));
        // The hero object is taken from CharacterManager at the child's RoleType minus one.
        Assert.True(CharacterManager.m_pIns[QZ.ChildInfo.RoleType - 1].activeInHierarchy);

        int gold = Gold, gems = Gems;
        Tap("QinZiResultPanel", "Invoke_StartQinZiLottory");
        Assert.True(Shown("QZLotteryPanel"));
        // Twelve seconds lets the lottery finish and close its panel.
        Host.Wait(12f);
        Assert.False(Shown("QZLotteryPanel"));
        string prefix = QinZiConfig.WinnerNameMap[QZ.ChildWin] + "抽中了";
        Assert.StartsWith(prefix, Text("LottoryResult/LottoryResultTxt"));
        // Exactly one slot award's text must match the shown result. Gold and gems must then rise
        // by that award's amounts.
        var award = QinZiConfig.SlotAwards.Single(a => prefix + a.Desc == Text("LottoryResultTxt"));
        Assert.Equal(gold + award.Gold, Gold);
        Assert.Equal(gems + award.Gem, Gems);
    }

    [Fact]
    public void LeavingMidMatchAsksFirst()
    {
        StartMatch();
        // Before any run, return shows the rules again and does not ask.
        Tap("QinZiPanel", "Invoke_QinZiReturnBtn");
        Assert.True(Shown("Regulation"));
        Assert.False(Shown("QinZiExitTip"));
        Tap("QinZiPanel", "Invoke_StartQinZiGame");
        PlayRun(1);

        // After a run, return asks first. No keeps the mode running, and Yes leaves it.
        Tap("QinZiPanel", "Invoke_QinZiReturnBtn");
        Assert.True(Shown("QinZiExitTip"));
        Tap("QinZiExitTip", "Invoke_QinZiExitNo");
        Assert.False(Shown("QinZiExitTip"));
        Assert.True(QZ.IsInQinZiMode);
        Tap("QinZiPanel", "Invoke_QinZiReturnBtn");
        Tap("QinZiExitTip", "Invoke_QinZiExitYes");
        Assert.False(QZ.IsInQinZiMode);
    }

    [Fact]
    public void GoalsAreFruitOrNumbersTiesGoByDistanceAndOnlyAHigherScoreOvertakes()
    {
        StartMatch();
        // This starts the mode 20 times and keeps each goal. Both kinds must appear among them,
        // and each goal must have a description.
        var goals = Enumerable.Range(0, 20).Select(i => { QZ.StartQinZiGame(); return QZ.ChildInfo.CurGoal; }).ToList();
        Assert.Contains(QinZiGameTarget.MOREFRUIT, goals);
        Assert.Contains(QinZiGameTarget.MORENUMBER, goals);
        Assert.All(goals, g => Assert.True(QinZiConfig.GoalDescMap.ContainsKey(g)));

        QZ.QinZiGameStart();
        QZ.QinZiGameStart();
        // The results are tied at 3. The child's distance of 300 is shorter than the parent's 450,
        // and the child wins, with the first TimeShort marker shown. With 500 against 450 the
        // child loses. With a result of 4 against 3 the child wins, whatever the distance.
        QZ.ChildInfo.Result = QZ.ParentInfo.Result = 3;
        QZ.ChildInfo.Distance = 300;
        QZ.ParentInfo.Distance = 450;
        QZ.GetFinallyResult();
        Assert.True(QZ.ChildWin);
        Assert.True(QinZiResultPanelLogic.m_pIns.TimeShort[0].activeSelf);
        QZ.ChildInfo.Distance = 500;
        QZ.GetFinallyResult();
        Assert.False(QZ.ChildWin);
        QZ.ChildInfo.Result = 4;
        QZ.GetFinallyResult();
        Assert.True(QZ.ChildWin);

        // With the child's result set to 4 above, a score of 4 leaves hide false and a score of 5
        // sets it, so only a strictly higher score overtakes.
        QinZiPanelLogic.m_pIns.hide = false;
        QZ.ChildInfo.IsChild = true;
        QZ.WhetherExceed(4);
        Assert.False(QinZiPanelLogic.m_pIns.hide);
        QZ.WhetherExceed(5);
        Assert.True(QinZiPanelLogic.m_pIns.hide);
    }

    [Fact]
    public void MusicSoundAndTutorialToggleAndStaySoAfterARestart()
    {
        ToGame();
        Assert.True(TutorialManager.m_pIns.m_Enable);
        Tap("OptionBtn");
        // Each switch starts on, and one call turns it off.
        Tap("OptionPanel", "Invoke_EnableMusic");
        Tap("OptionPanel", "Invoke_EnableSound");
        Tap("OptionPanel", "Invoke_EnableTutorial");
        Assert.False(Shown("MusicOn") || Shown("SoundOn") || Shown("TutorialOn"));
        Assert.False(TutorialManager.m_pIns.m_Enable);

        Restart();
        ToGame();
        // After the restart with the same prefs, music and sound are still at zero volume and the
        // tutorial is still off. Switching music back on restores a volume of 0.35.
        Assert.Equal(0f, AudioManager.m_pIns.MusicSource.volume);
        Assert.Equal(0f, AudioManager.m_pIns.SoundVolume);
        Assert.False(TutorialManager.m_pIns.m_Enable);
        Tap("OptionBtn");
        Assert.False(Shown("MusicOn") || Shown("SoundOn") || Shown("TutorialOn"));
        Tap("OptionPanel", "Invoke_EnableMusic");
        Assert.True(Shown("MusicOn"));
        Assert.Equal(0.35f, AudioManager.m_pIns.MusicSource.volume);
    }

    [Fact]
    public void AboutShowsTheVersionAndLogoutGoesToTheDeviceOnTheTencentBuild()
    {
        ToGame();
        Tap("OptionBtn");
        Tap("OptionPanel", "Invoke_About");
        Assert.Equal("V1.7", Text("About_Obj/nomalAboutVer_Lal"));
        // The about page replaces the system settings, and closing it brings them back.
        Assert.False(Shown("SystemSettings_Obj"));
        Tap("OptionPanel", "Invoke_CloseAout");
        Assert.True(Shown("SystemSettings_Obj"));

        Tap("OptionPanel", "Invoke_LoginOut");
        // With the channel flag off, logout makes no Android logout call. After the flag is set,
        // the options panel is left and reopened, and then logout calls a method ending in
        // letUserLogout.
        Assert.DoesNotContain(AndroidJavaObject.Calls, c => c.Contains("letUserLogout"));

        UILogic.m_pIns.isTencentChannel = true;
        Tap("OptionPanel", "Invoke_BringInLastPanel");
        Tap("OptionBtn");
        Tap("OptionPanel", "Invoke_LoginOut");
        Assert.Contains(AndroidJavaObject.Calls, c => c.EndsWith(".letUserLogout()"));
    }
}
