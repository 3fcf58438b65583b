/*
 * Drives the game scene the way a user would, by tapping named objects through Host, and checks
 * the current panel, which objects are shown and the game's state. The first test checks the
 * start-up defaults. The second plays a path from the title through the character and item screens
 * into a moving run. The third opens and closes each pop-up on the character screen.
 */
using UnityEngine;
using Xunit;

/// The game scene's start-up and the jobs of the hub files, as a user runs them.
public class HubTest : GameTest
{

    /// <summary>
    /// Each test gets its own new temporary prefs file, so these are the values of a first launch:
    /// the tutorial on, one dash item in stock and a best rank of 6.
    /// </summary>
    [Fact]
    public void TheGameSceneStartsOnTheTitlePanelReadyForAFirstTutorialRun()
    {
        ToGame();
        Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.True(Shown("InitPanel/StartBtn"));
        Assert.False(Shown("CharacterPanel"));
        Assert.True(TutorialManager.m_pIns.m_Enable);
        Assert.Equal(1, ItemClassManager.m_pIns.ItemRunningObj.GetItemSurplusNumber(ItemType.IPDash));
        Assert.Equal(6, RankLogic.m_pIns.BestRank);
        Assert.True(GameUIController.m_pIns.enableShare);
    }

    [Fact]
    public void ARunStartsFromTheCharacterScreenThroughTheItemBeginPanel()
    {
        ToGame();
        // Restart reuses the same prefs file, so the game starts again with the tutorial turned
        // off rather than with first-launch state.
        GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(false);
        Restart();
        ToGame();
        Host.Tap("InitPanel/StartBtn");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
        // This presses the role arrows at most 8 times, until the previewed role is the current
        // hero, and it presses whichever arrow is shown.
        for (int i = 0; i < 8 && CharacterPanelLogic.m_pIns.PreSeeRoleType != GameRunningData.m_pIns.CurHeroType; i++)
            Host.Tap(Shown("LastRoleBtn") ? "LastRoleBtn" : "NextRoleBtn");
        Host.Tap("CharacterPanel/StartBtn");
        Assert.Equal(PANEL_NAME.ITEMBEGIN_PANEL, UILogic.m_pIns.CurPanelName);
        Host.Tap("ItemBeginPanel/StartBtn");
        Assert.Equal(PANEL_NAME.MAIN_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal("小头爸爸", Text("LockRoleTxt"));
        // After 5 seconds of play the hero's z must have grown by more than 10, which shows that
        // the run moves forward.
        float z = RoleControl.m_pIns.transform.position.z;
        Host.Wait(5f);
        Assert.True(RoleControl.m_pIns.transform.position.z > z + 10);
    }

    [Fact]
    public void TheCharacterScreensPopUpsOpenAndClose()
    {
        ToGame();
        Host.Tap("InitPanel/StartBtn");
        // Each row gives what opens a pop-up, the pop-up's object name, and how to close it. An
        // "Invoke_" name is a method called on that panel. A null close means tapping the pop-up's
        // own CloseBtn.
        foreach (var (open, tip, close) in new[]
        {
            ("CharacterPanel/SpecialOfferBtn", "SpecialOfferPackageTip", "Invoke_CloseSpecialOfferPackage"),
            ("CharacterPanel/OverValueBtn", "OverValuePackageTip", "Invoke_CloseOverValuePackage"),
            ("AllHeroBtn", "AllHeroPackageTip", "Invoke_Close"),
            ("Invoke_OpenLimitActivityIntro", "LimitActivityTip", "Invoke_CloseLimitActivityIntro"),
            ("Invoke_OpenIconFacePackage", "NewYearPackageTip", "Invoke_CloseNewYearPackage"),
            ("CharacterPanel/IconFacePackageBtn_Obj", "IconFaceMainPackage", null),
        })
        {
            if (open.StartsWith("Invoke_")) Host.Tap("CharacterPanel", open);
            else Host.Tap(open);
            // Half a second of frames passes before the pop-up is checked.
            Host.Wait(0.5f);
            Assert.True(Shown(tip), tip);
            if (close == null) Host.Tap(tip + "/CloseBtn");
            else Host.Tap(tip, close);
            Assert.False(Shown(tip), tip);
            // Closing any pop-up must leave the character screen as the current panel.
            Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
        }
    }
}
