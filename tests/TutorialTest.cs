// The tutorial: the steps' tips at their times, the story dialogs and their checkpoint, the end of
// the tutorial, the new-player gift and the revive help dialog.
using UnityEngine;
using Xunit;

public class TutorialTest : GameTest
{
    static TutorialManager Manager => TutorialManager.m_pIns;
    static TutorialDialogManager Dialogs => TutorialDialogManager.m_pIns;
    static int Gold => GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue;
    static bool Shown(string name) => Host.Find(name) != null;
    static string Text(string name) => Host.Find(name).GetComponent<UILabel>().text;
    static bool Played(string name) => Host.Find(name)?.GetComponent<Animation>().isPlaying ?? false;

    /// The dialog on screen: the first tap shows all of its text, the second goes on.
    static string ReadDialog()
    {
        Host.Tap("Mask");
        string text = Text("Content");
        Host.Tap("Mask");
        Host.Wait(0.1f);
        return text;
    }

    [Fact]
    public void DialogTypesOutAndATapGoesOn()
    {
        ToGame();
        Assert.True(Manager.m_Enable);
        Dialogs.TutorialDialogLogic(0);
        Assert.NotNull(Host.Find("DialogBigHeadLeft(Clone)") ?? Host.Find("DialogBigHeadLeft"));
        Host.Wait(0.5f);
        string typed = Text("Content");
        Assert.StartsWith(typed, "Dad, Mum, wake up! The Grand Prix starts today!");
        Assert.InRange(typed.Length, 2, 4);
        Host.Tap("Mask");
        Assert.Equal("Dad, Mum, wake up! The Grand Prix starts today!", Text("Content"));
        Host.Tap("Mask");
        Assert.Equal("", Text("Content"));
        Host.Wait(3f);
        Assert.Equal("Mm... just five more minutes.", Text("Content"));
        Assert.Equal(2, Dialogs.DialogIndex);
    }

    [Fact]
    public void CheckpointSurvivesARestart()
    {
        ToGame();
        Dialogs.TutorialDialogLogic(16);
        Assert.Equal("The boss is coming! Keep away from it.", ReadDialog() == null ? null : "");
        Restart();
        ToGame();
        Assert.Equal(17, Dialogs.DialogIndex);
        Assert.True(Dialogs.FinishKeyNode());
    }

    [Fact]
    public void NewPlayerGiftPaysItsGoldThenGoesOnToTheUpgradeDialog()
    {
        ToGame();
        int gold = Gold;
        var tip = PopPackageLogic.m_pIns.LoadTip<NewPlayerPackageTip>("NewPlayerPackageTip");
        tip.ShowNewPlayerPackage();
        Host.Tap("NewPlayerPackageTip", "Invoke_GetNewPlayerPackage");
        Assert.Equal(gold + 5000, Gold);
        Assert.Equal("X5000", tip.coinNumber.text);
        Assert.False(Shown("Unclaimed"));
        Host.Tap("NewPlayerPackageTip", "Invoke_CloseNewPlayerPackage");
        Assert.False(Shown("NewPlayerPackageTip"));
        Assert.Equal(15, Dialogs.DialogIndex);
        Assert.NotNull(Host.Find("DialogMeiXianLeft"));
    }

    [Fact]
    public void FirstDeathOutsideTheTutorialShowsTheReviveHelpOnce()
    {
        ToGame();
        GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(false);
        Restart();
        ToGame();
        GameUIController.m_pIns.ShowResurrectTip();
        Assert.Equal("Oh no, you fell! This time you can get up again for free.", ReadDialog());
        Assert.True(GameUIController.m_pIns.IsTutorialRevive);
    }
}
