/*
 * Plays real runs frame by frame through Host.Wait and simulated touches, checking movement,
 * pickups, damage, death, revive, pause, the boss and what a run saves. StartRun begins a plain
 * run as the begin panel does, Swipe gives input, and RunToDeath keeps running straight until the
 * revive offer is up. Tests that change run settings such as MaxHP or BossSpace call ToGame first,
 * since StartRun only loads the game when it is not already in it.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using GameLogicNew.ItemLogic;

public class RunTest : GameTest
{
    /// <summary>
    /// The counters of the run in progress: length, coins, score, kills and revives.
    /// </summary>
    static StatisticsInfo Stats => RoleRunLogic.m_pIns.CurStatisticsInfo;

    /// A normal run (tutorial off, no start items held), started as the begin panel's start button
    /// does, past its start.
    void StartRun()
    {
        // Loads only when needed, so settings a test already changed are kept.
        if (Engine.CurrentScene != "game") ToGame();
        // Every held start item is used up, one at a time until UseItem refuses, so no dash, plane
        // or extra HP starts the run.
        foreach (int item in new[] { ItemType.IBDash, ItemType.IBPlane, ItemType.IBMoreHP })
            while (ItemClassManager.m_pIns.ItemRunningObj.UseItem(item)) { }
        // Switched off both in the saved config and in the running tutorial manager.
        GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(false);
        TutorialManager.m_pIns.m_Enable = false;
        GameUIController.m_pIns._invoke_StartGame();
        UILogic.m_pIns.BringIn(UIEnum.PANEL_NAME.MAIN_PANEL);
        MainPanelLogic.m_pIns.InitShow();
        Host.Wait(2f);
    }

    static void Swipe(float dx, float dy)
    {
        // Press, move by dx and dy, release: a side move changes lane, an upward one jumps, and no
        // move at all is a tap.
        Input.Press(new Vector3(300, 300, 0));
        Host.Wait(0.1f);
        Input.Move(new Vector3(300 + dx, 300 + dy, 0));
        Input.Release();
        Host.Wait(0.1f);
    }

    /// Runs in the middle lane into the obstacles until the hero dies and the revive is offered
    /// (the first time after a help dialog, tapped through).
    static void RunToDeath()
    {
        // Up to 900 steps of 0.1 seconds, 90 seconds of play; the assertion requires that running
        // straight ends in death by then.
        for (int i = 0; i < 900 && !DeathControl.m_pIns.IsDead; i++) Host.Wait(0.1f);
        Assert.True(DeathControl.m_pIns.IsDead);
        Host.Wait(1f);
        // Up to five taps on the help mask, after which the revive tip must be up.
        for (int i = 0; i < 5 && Host.Find("ResurrectTip") == null && Host.Find("Mask") != null; i++)
        {
            Host.Tap("Mask");
            Host.Wait(0.1f);
        }
        Assert.NotNull(Host.Find("ResurrectTip"));
    }


    [Fact]
    public void TheHeroRunsOnRoadsLaidAheadAndTakenAwayBehind()
    {
        StartRun();
        Assert.False(GameUIController.m_pIns.m_PauseGame);
        float z = Hero.z;
        Host.Wait(6f);
        Assert.True(Hero.z > z + 50);
        // The run's length is the hero's z; the first road piece is gone while another lies more
        // than 50 ahead.
        Assert.Equal((int)Hero.z, (int)Stats.Length);
        Assert.Null(Host.Find("RoadID_Normal_01_1"));
        Assert.Contains(Engine.Roots, r => r.name.StartsWith("RoadID_") && r.transform.position.z > Hero.z + 50);
    }

    [Fact]
    public void SwipesChangeLaneAndJump()
    {
        StartRun();
        Swipe(-100, 0);
        Host.Wait(0.5f);
        // One lane left; a second left swipe from the edge lane leaves the hero there, and a right
        // one brings it back to the middle.
        Assert.Equal(-Common.LANE_WIDTH, Hero.x, 2);
        Swipe(-100, 0);
        Host.Wait(0.5f);
        Assert.Equal(-Common.LANE_WIDTH, Hero.x, 2);
        Swipe(100, 0);
        Host.Wait(0.5f);
        Assert.Equal(0f, Hero.x, 2);
        Swipe(0, 100);
        // Checked right after the swipe, mid-jump; a second later the hero is down again.
        Assert.True(Hero.y > 0.5f);
        Host.Wait(1f);
        Assert.Equal(0f, Hero.y, 2);
    }

    [Fact]
    public void CoinsOnTheWayCountIntoTheRun()
    {
        StartRun();
        Host.Wait(2f);
        // After four seconds the coins picked match the coins placed at the start, each adding at
        // least CoinScore to the score, and the label shows the count.
        Assert.Equal(SceneStartObj.m_pIns.StartCoinNum, Stats.Gold);
        Assert.True(Stats.Score >= Stats.Gold * RoleRunLogic.m_pIns.CoinScore);
        Assert.Equal(Stats.Gold.ToString(), Text("CoinTxt"));
    }

    [Fact]
    public void PickupsOnTheWayAreCollectedAndAnItemBoxWorks()
    {
        ToGame();
        // 9 HP keeps the hero alive through up to 60 seconds of looking for the Number1 pickup.
        RoleRunLogic.m_pIns.MaxHP = 9;
        StartRun();
        var running = GameRunningData.m_pIns.CollectionManager.RunningCollectionMap;
        for (int i = 0; i < 600 && !running.ContainsKey(StudyItemType.Number1); i++) Host.Wait(0.1f);
        Assert.Equal(1, (int)running[StudyItemType.Number1].ItemCount);
        Host.Wait(0.5f);
        Assert.True(RoleRunLogic.m_pIns.SorbCoin);
    }

    [Fact]
    public void LanternsPickedUpInARunAreKeptWhenItEnds()
    {
        StartRun();
        var lanterns = GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN];
        int kept = lanterns.ItemCount;
        RunToDeath();
        int picked = GameRunningData.m_pIns.CollectionManager.RunningCollectionMap[StudyItemType.LANTERN].ItemCount;
        Assert.True(picked > 0);
        Host.Tap("NoBtn");
        Host.Wait(1.5f);
        // Declining the revive adds the run's lanterns to the kept count, and the sum comes back
        // after a restart.
        Assert.Equal(kept + picked, (int)lanterns.ItemCount);
        Restart();
        ToGame();
        Assert.Equal(kept + picked, (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount);
    }

    [Fact]
    public void AVipRevivesFreeItsItemsLastLongerAndItsCoinsCountMore()
    {
        ToGame();
        var vip = Singleton<VipRunningData>.Instance;
        vip.UpdateVipLevel();
        LocalInfoLogic.m_pIns.SetInt("ReviveCount4Tutorial", 1);
        float rate = vip.GetVipInfo().PropExTimeLongRate, shield = ItemClassManager.m_pIns.GetEffectValue(ItemType.ICPShield);
        StartRun();
        RoleRunLogic.m_pIns.AddItem(ItemType.ICPShield);
        // The shield lasts its base time times the VIP rate: on at base plus 0.2 seconds, off at
        // base × rate plus 0.2; a base of 10 and rate of 1.5 gives checks at 10.2 and 15.2
        // seconds.
        Host.Wait(shield + 0.2f);
        Assert.True(RoleRunLogic.m_pIns.IsItemActive(ItemType.ICPShield));
        Host.Wait(shield * (rate - 1));
        Assert.False(RoleRunLogic.m_pIns.IsItemActive(ItemType.ICPShield));

        int gems = Gems, videos = AndroidJavaObject.Calls.Count(c => c.Contains("ShowIncentiveVideoAdv"));
        RunToDeath();
        Host.Tap("YesBtn");
        Host.Wait(0.2f);
        Assert.False(DeathControl.m_pIns.IsDead);
        // The VIP's one free revive costs no candy, opens no video, and is then used up.
        Assert.Equal(gems, Gems);
        Assert.Equal(videos, AndroidJavaObject.Calls.Count(c => c.Contains("ShowIncentiveVideoAdv")));
        Assert.False(vip.CanRevive());

        int gold = Gold;
        RunToDeath();
        Host.Tap("NoBtn");
        Host.Wait(1.5f);
        // The coins a VIP banks at the end are the run's coins times UPCoinRate, cut to a whole
        // number.
        Assert.Equal(gold + (int)(Stats.Gold * vip.GetVipInfo().UPCoinRate), Gold);
    }

    [Fact]
    public void AnObstacleTakesHpAndDeathBringsTheReviveOffer()
    {
        StartRun();
        // Waits up to 60 seconds for the first hit; the label then shows the HP left.
        for (int i = 0; i < 600 && RoleRunLogic.m_pIns.HP == RoleRunLogic.m_pIns.MaxHP; i++) Host.Wait(0.1f);
        Assert.True(RoleRunLogic.m_pIns.HP < RoleRunLogic.m_pIns.MaxHP);
        Assert.Equal("HP " + RoleRunLogic.m_pIns.HP, Text("HPTxt"));
        RunToDeath();
        Assert.True(GameUIController.m_pIns.m_PauseGame);
    }

    [Fact]
    public void AReviveGoesOnAfterTheCount()
    {
        StartRun();
        RunToDeath();
        Host.Tap("YesBtn");
        Host.Wait(1f);
        Assert.False(DeathControl.m_pIns.IsDead);
        Assert.Null(Host.Find("ResurrectTip"));
        float z = Hero.z;
        Host.Wait(1f);
        // For a second after reviving the game stays paused with the hero still; two seconds later
        // the run goes on with full HP and one revive counted.
        Assert.Equal(z, Hero.z);
        Assert.True(GameUIController.m_pIns.m_PauseGame);
        Host.Wait(2f);
        Assert.False(GameUIController.m_pIns.m_PauseGame);
        Assert.True(Hero.z > z);
        Assert.Equal(RoleRunLogic.m_pIns.MaxHP, RoleRunLogic.m_pIns.HP);
        Assert.Equal(1, Stats.ReviveCount);
    }

    [Fact]
    public void DecliningTheReviveShowsTheResultsAndReplayRunsAgain()
    {
        StartRun();
        int gold = GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue;
        RunToDeath();
        Host.Tap("NoBtn");
        Host.Wait(1.5f);
        Assert.NotNull(Host.Find("FinishPanel"));
        Assert.Equal(Stats.Score.ToString(), Text("ScoreTxt"));
        // Declining ends the run: the results show its score, stored as SingleStatisticsInfo, and
        // its coins are added to the saved gold.
        Assert.Equal(Stats.Score, GameRunningData.m_pIns.SingleStatisticsInfo.Score);
        Assert.Equal(gold + Stats.Gold, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
        Host.Tap("RestartGameTxt");
        // Replay may pass through the rank panel first.
        if (Host.Find("RankPanel") != null) Host.Tap("RankPanel", "Invoke_RestartBtn");
        Assert.NotNull(Host.Find("MainPanel"));
        // The new run starts at zero length and is under way three seconds later.
        Assert.Equal(0f, Stats.Length);
        Host.Wait(3f);
        Assert.False(DeathControl.m_pIns.IsDead);
        Assert.True(Stats.Length > 5);
    }

    [Fact]
    public void PausingStopsTheSpeedAndTheRoadsideMonsters()
    {
        StartRun();
        // Waits up to 30 seconds for a roadside monster.
        for (int i = 0; i < 300 && Host.Find("RoadSideMonster") == null; i++) Host.Wait(0.1f);
        var monster = Host.Find("RoadSideMonster");
        Host.Tap("PauseBtn");
        float z = Hero.z, monsterZ = monster.transform.position.z;
        Host.Wait(1f);
        // Pausing sets speed to 0 and freezes hero and monster, its animation too; resuming starts
        // both again.
        Assert.Equal(0f, SpeedManager.m_pIns.CurSpeed);
        Assert.Equal(z, Hero.z);
        Assert.Equal(monsterZ, monster.transform.position.z);
        Assert.False(monster.GetComponent<Animation>().enabled);
        Host.Tap("GoOnBtn");
        Host.Wait(4f);
        Assert.True(Hero.z > z);
        Assert.True(monster.GetComponent<Animation>().enabled);
    }

    [Fact]
    public void TheBossComesAtItsDistanceAndThrownWeaponsBeatIt()
    {
        ToGame();
        RoleRunLogic.m_pIns.MaxHP = 9;
        // A BossSpace of 30 brings the boss soon, and 9 HP keeps the hero alive until then.
        BossLogicManager.m_pIns.BossSpace = 30;
        StartRun();
        for (int i = 0; i < 100 && !RoleControl.m_pIns.attackBoss; i++) Host.Wait(0.1f);
        Assert.True(RoleControl.m_pIns.attackBoss);
        Assert.True(BossViewLogic.m_pIns.HPSprite.gameObject.activeSelf);
        // Taps throw weapons at the boss, up to 20, until the kill counts; its HP bar then goes
        // away.
        for (int i = 0; i < 20 && Stats.MonsterKill == 0; i++) Swipe(0, 0);
        Assert.Equal(1, Stats.MonsterKill);
        Host.Wait(0.5f);
        Assert.False(RoleControl.m_pIns.attackBoss);
        Assert.False(BossViewLogic.m_pIns.HPSprite.gameObject.activeSelf);
    }

    [Fact]
    public void PropsHeldAreKeptButGiftsForTheSessionAreNot()
    {
        ToGame();
        var items = ItemClassManager.m_pIns;
        Assert.True(items.GetItem(ItemType.IPShield, 99));
        // A stack holds at most 99 shields, so one more is refused.
        Assert.False(items.GetItem(ItemType.IPShield, 1));
        // Passing false grants a heal for this session only: it is gone after a restart, while the
        // 99 shields are kept.
        Assert.True(items.GetItem(ItemType.IPHealHP, 1, false));
        Restart();
        ToGame();
        Assert.Equal(99, ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IPShield));
        Assert.Equal(0, ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IPHealHP));
        Assert.False(ItemClassManager.m_pIns.ItemRunningObj.UseItem(ItemType.IPHealHP));

        // A full stack of shields is not bought again.
        GameRunningData.m_pIns.UpdateGold(100000);
        GameRunningData.m_pIns.UpdateGem(1000);
        int gold = Gold, gems = Gems;
        MainPanelLogic.m_pIns.Invoke_BuyIPShield();
        Assert.Equal((gold, gems), (Gold, Gems));
    }
}
