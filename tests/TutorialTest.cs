// The tutorial: the first run's steps with their tips, a death in a step, the story dialogs and
// their checkpoint, the boss run that ends the tutorial, the new-player gift and the revive help.
using System;
using UnityEngine;
using Xunit;

public class TutorialTest : GameTest
{
    /// <summary>
    /// Shorthands for the tutorial singletons and the pause flag, read again on each use.
    /// </summary>
    static TutorialManager Manager => TutorialManager.m_pIns;
    static TutorialDialogManager Dialogs => TutorialDialogManager.m_pIns;
    static bool Paused => GameUIController.m_pIns.m_PauseGame;

    static void WaitFor(Func<bool> done, float seconds = 60f)
    {
        // Polls every 0.1 s up to the limit, 60 s by default; the closing assertion fails the test
        // if the condition never held.
        for (float t = 0; t < seconds && !done(); t += 0.1f) Host.Wait(0.1f);
        Assert.True(done());
    }

    /// The dialog on screen: the first tap shows all of its text, the second goes on.
    static string ReadDialog()
    {
        // The text is read after the first tap so it is complete, and the short wait after the
        // second lets the next dialog begin.
        WaitFor(() => Shown("Mask"));
        Host.Tap("Mask");
        string text = Text("Content");
        Host.Tap("Mask");
        Host.Wait(0.1f);
        return text;
    }

    /// A new player: the title's story, whose last tap starts the run, and the run's opening.
    void StartFirstRun()
    {
        ToGame();
        // The seven opening dialogs are read in order, and the run must be unpaused once the last
        // is tapped.
        Assert.Equal("Dad, Mum, wake up! The Grand Prix starts today!", ReadDialog());
        ReadDialog();
        Assert.Equal("No more sleeping. Off you go, BigHead, and show us a good run!", ReadDialog());
        Assert.Equal("Welcome to the race! Let me show you how it works.", ReadDialog());
        ReadDialog();
        ReadDialog();
        Assert.Equal("And don't let the chaser catch you!", ReadDialog());
        Assert.False(Paused);
    }

    /// <summary>
    /// Waits until the current tutorial step is of type T.
    /// </summary>
    static void Step<T>() => WaitFor(() => Manager.m_CurrentTutorial is T);

    [Fact]
    public void FirstRunWalksThroughTheStepsEachWithItsTips()
    {
        StartFirstRun();
        Assert.IsType<TutorialSwitchRoad>(Manager.m_CurrentTutorial);
        // The switch arrows are still hidden at 1.8 s, both shown by 2.2 s, and the right one gone
        // by 3.1 s.
        Host.Wait(1.8f);
        Assert.False(Shown("TutorialSwitchRoad/m_LeftArrow"));
        Host.Wait(0.4f);
        Assert.True(Shown("TutorialSwitchRoad/m_LeftArrow") && Shown("TutorialSwitchRoad/m_RightArrow"));
        Host.Wait(0.9f);
        Assert.False(Shown("TutorialSwitchRoad/m_RightArrow"));
        WaitFor(() => Shown("TutorialSwitchRoad/m_LeftArrow"));
        Host.Touch("left");
        WaitFor(() => Shown("TutorialSwitchRoad/m_RightArrow"));
        Host.Touch("right");

        Step<TutorialJump>();
        // The jump step pauses the run with its tips until the up swipe.
        WaitFor(() => Paused);
        Assert.True(Shown("m_TeachTipToJump") && Shown("TutorialJump/m_UpArrow"));
        Host.Touch("up");
        Assert.False(Paused);

        Step<TutorialTurn>();
        // The turn arrows show by 4.1 s and are gone 3 s later.
        Host.Wait(4.1f);
        Assert.True(Shown("TutorialTurn/m_LeftArrow") && Shown("TutorialTurn/m_RightArrow"));
        Host.Wait(3f);
        Assert.False(Shown("TutorialTurn/m_LeftArrow"));

        Step<TutorialTilt>();
        Host.Wait(2.1f);
        Assert.True(Shown("m_TeachTipTilt") && Shown("m_Phone"));

        Step<TutorialAttack>();
        // The attack step pauses with its tip, hides the tip during the dialog, and shows it again
        // 0.6 s after.
        Assert.True(Paused && Shown("m_TeachTipAttack"));
        Assert.Equal("A flying animal! Tap it to attack before it hits you.", ReadDialog());
        Assert.False(Shown("m_TeachTipAttack"));
        Host.Wait(0.6f);
        Assert.True(Shown("m_TeachTipAttack"));
        Host.Touch();

        Step<TutorialMagnetRoad>();
        Assert.Equal("See that magnet? Pick it up and the coins fly to you.", ReadDialog());
        Assert.Equal("Props like this take you further. Keep running!", ReadDialog());
        WaitFor(() => Shown("Mask"));
        // Two seconds after the next dialog appears the run pauses, and reading the shield line
        // unpauses it.
        Host.Wait(2f);
        Assert.True(Paused);
        Assert.Equal("Watch out! Use your shield now.", ReadDialog());
        Assert.False(Paused);
        WaitFor(Manager.CanGeneralCommonRoad);

        // After the common road, the finish panel's dialogs lead to the upgrade panel with the
        // gift tip and dialog index 14.
        Assert.Equal("That was your first run.", ReadDialog());
        Assert.Equal(PANEL_NAME.FINISH_PANEL, UILogic.m_pIns.CurPanelName);
        ReadDialog();
        Assert.Equal("Good job. Now let's make you stronger.", ReadDialog());
        Assert.Equal(PANEL_NAME.UPGRADE_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.True(Shown("NewPlayerPackageTip"));
        Assert.Equal(14, Dialogs.DialogIndex);
    }

    [Fact]
    public void TheSwitchStepWaitsForTheMoveItsArrowAsks()
    {
        StartFirstRun();
        Host.Wait(3.1f);
        WaitFor(() => Shown("TutorialSwitchRoad/m_LeftArrow"));
        Host.Wait(2f);
        // While the left arrow asks, a right swipe and a jump leave the hero's z unchanged over 2
        // s, and the step does not advance.
        float z = RoleControl.m_pIns.transform.position.z;
        Host.Touch("right");
        Host.Touch("up");
        Host.Wait(2f);
        Assert.Equal(z, RoleControl.m_pIns.transform.position.z);
        Assert.IsType<TutorialSwitchRoad>(Manager.m_CurrentTutorial);
        // Two left swipes are given, and the step still goes on to the right arrow.
        Host.Touch("left");
        Host.Touch("left");
        WaitFor(() => Shown("TutorialSwitchRoad/m_RightArrow"));
        Host.Touch("right");
        Step<TutorialJump>();
        WaitFor(() => Shown("m_TeachTipToJump"));
        Assert.True(Paused);
    }

    [Fact]
    public void ADeathInAStepPlaysTryAgainAndTheStepGoesOn()
    {
        StartFirstRun();
        // Answers each prompt it sees until the attack step begins.
        while (!(Manager.m_CurrentTutorial is TutorialAttack))
        {
            Host.Wait(0.1f);
            if (Shown("TutorialSwitchRoad/m_LeftArrow")) Host.Touch("left");
            if (Shown("TutorialSwitchRoad/m_RightArrow")) Host.Touch("right");
            if (Paused) Host.Touch("up");
        }
        ReadDialog();
        var attack = Manager.m_CurrentTutorial;
        // A death in the step plays the try-again animation; once unpaused, the same step object
        // continues with no dialog.
        RoleLogic.m_pIns.EnterDeath();
        Host.Wait(0.8f);
        Assert.True(Host.Find("TutorialAttack").transform.Find("m_TryAgainTip").GetComponent<Animation>().isPlaying);
        WaitFor(() => !Paused);
        Host.Wait(1f);
        Assert.Same(attack, Manager.m_CurrentTutorial);
        Assert.False(Shown("Mask"));
        Step<TutorialMagnetRoad>();
    }

    [Fact]
    public void StoryDialogsTypeOutAndATapGoesOn()
    {
        ToGame();
        Assert.True(Shown("DialogBigHeadLeft"));
        ReadDialog();
        Assert.False(Shown("DialogBigHeadLeft"));
        Assert.True(Shown("DialogDadRight"));
        Host.Wait(0.5f);
        // After 0.5 s only 1 to 4 characters are shown, and the full line starts with them; after
        // 5 s the whole line is shown.
        Assert.InRange(Text("Content").Length, 1, 4);
        Assert.StartsWith(Text("Content"), "Mm... just five more minutes.");
        Host.Wait(5f);
        Assert.Equal("Mm... just five more minutes.", Text("Content"));
        Assert.Equal(2, Dialogs.DialogIndex);
    }

    [Fact]
    public void CheckpointSurvivesARestartAndTheNextRunIsTheBossRun()
    {
        ToGame();
        ReadDialog();
        Restart();
        ToGame();
        // After one dialog and a restart, the index resumes at 1 with the same speaker shown.
        Assert.Equal(1, Dialogs.DialogIndex);
        Assert.True(Shown("DialogBigHeadLeft"));

        // Jumping to dialog 16 and restarting resumes at 17 with no dialog up, and starting a run
        // makes it the boss run.
        Dialogs.TutorialDialogLogic(16);
        Restart();
        ToGame();
        Assert.Equal(17, Dialogs.DialogIndex);
        Assert.False(Shown("Mask"));
        GameUIController.m_pIns._invoke_StartGame();
        Assert.True(Manager.IsBossTutorial());
    }

    [Fact]
    public void BeatingTheChaserInTheBossRunEndsTheTutorialForGood()
    {
        ToGame();
        Dialogs.TutorialDialogLogic(16);
        Restart();
        ToGame();
        Host.Tap("InitPanel/StartBtn");
        Host.Tap("CharacterPanel/StartBtn");
        Host.Tap("ItemBeginPanel", "Invoke_StartGame");
        WaitFor(() => !Paused);
        Host.Wait(2.1f);
        Assert.True(Shown("m_TeachTipCatchDeath") && Shown("m_ArrowPointToDeath"));
        Assert.Equal("The boss is coming! Keep away from it.", ReadDialog());
        Assert.Equal("Whoa, it's huge!", ReadDialog());
        // Taps until the next dialog's Mask shows; by that line the tutorial is switched off.
        while (!Shown("Mask"))
        {
            Host.Touch();
            Host.Wait(0.5f);
        }
        Assert.Equal("You beat the chaser!", ReadDialog());
        Assert.False(Manager.m_Enable);
        Assert.Equal("That's all you need to know for the race.", ReadDialog());
        ReadDialog();
        ReadDialog();
        Assert.False(Shown("Mask"));
        // Switched off for good: after a restart there is no tutorial and no dialog.
        Restart();
        ToGame();
        Assert.False(Manager.m_Enable);
        Assert.False(Shown("Mask"));
    }

    [Fact]
    public void NewPlayerGiftPaysItsGoldOrADoubleByAVideoNeverBoth()
    {
        ToGame();
        int gold = Gold;
        var tip = PopPackageLogic.m_pIns.LoadTip<NewPlayerPackageTip>("NewPlayerPackageTip");
        tip.ShowNewPlayerPackage();
        Assert.True(Shown("NewPlayerPackageTip/Unclaimed/Button_BeforeDouble"));
        Assert.False(Shown("NewPlayerPackageTip/Claimed"));
        // Claiming pays 5000 and hides the double button; closing moves the dialog index to 15,
        // entry 14 being the upgrade line.
        Host.Tap("NewPlayerPackageTip", "Invoke_GetNewPlayerPackage");
        Assert.Equal(gold + 5000, Gold);
        Assert.Equal("X5000", Text("NewPlayerPackageTip/Claimed/coinNumber"));
        Assert.False(Shown("Button_BeforeDouble"));
        Host.Tap("NewPlayerPackageTip", "Invoke_CloseNewPlayerPackage");
        Assert.False(Shown("NewPlayerPackageTip"));
        Assert.Equal("Here you upgrade your hero's attributes.", Dialogs.ContentLst[14].TalkStr);
        Assert.Equal(15, Dialogs.DialogIndex);

        gold = Gold;
        PopPackageLogic.m_pIns.LoadTip<NewPlayerPackageTip>("NewPlayerPackageTip").ShowNewPlayerPackage();
        // Shown again, the double button pays 10000 after 0.2 s and hides the unclaimed part.
        Host.Tap("Button_BeforeDouble");
        Host.Wait(0.2f);
        Assert.Equal(gold + 10000, Gold);
        Assert.Equal("X10000", Text("NewPlayerPackageTip/Claimed/coinNumber"));
        Assert.False(Shown("NewPlayerPackageTip/Unclaimed"));
    }

    /// A run after the tutorial, started as the begin panel's start does, until the hero dies.
    void DieInANormalRun()
    {
        ToGame();
        // Starts the run as the begin panel does, brings in the main panel, and kills the hero
        // once the run is unpaused.
        GameUIController.m_pIns._invoke_StartGame();
        UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
        WaitFor(() => !Paused);
        RoleLogic.m_pIns.EnterDeath();
        Host.Wait(1f);
    }

    [Fact]
    public void FirstDeathOutsideTheTutorialShowsTheReviveHelpOnce()
    {
        ToGame();
        GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(false);
        Restart();
        DieInANormalRun();
        // The first death shows the help dialog before the revive tip, with IsTutorialRevive set.
        Assert.False(Shown("ResurrectTip"));
        Assert.Equal("Oh no, you fell! This time you can get up again for free.", ReadDialog());
        Assert.True(GameUIController.m_pIns.IsTutorialRevive);
        Assert.True(Shown("ResurrectTip"));
        Restart();
        // A later death, after a restart, shows the revive tip with no dialog.
        DieInANormalRun();
        Assert.False(Shown("Mask"));
        Assert.True(Shown("ResurrectTip"));
    }
}
