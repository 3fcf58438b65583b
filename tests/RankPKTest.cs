/*
 * Drives the game through a Host that taps named UI objects and waits given seconds, checking the
 * rank board after a run and the one-on-one mode against a rival runner. Shared helpers build the
 * usual path. ToTitle sets up a player past the tutorial with extra gold and gems. EnterRoom and
 * StartRound walk the room, bracket, hero and begin panels until the round runs. The rival helpers
 * advance time until the rival dies, reaches a distance or throws its weapon. Waits are bounded
 * loops, so a state that never comes ends in a failed assertion instead of a hang.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RankPKTest : GameTest
{
    /// <summary>
    /// Shorthand for the rival's controller instance, read again on every use since it is an
    /// expression-bodied property.
    /// </summary>
    static PKControl Rival => PKControl.m_pIns;

    /// At the title with the tutorial done and a full purse.
    void ToTitle()
    {
        ToGame();
        // Marks the tutorial finished and switches its manager off, so no tutorial dialog
        // interrupts the later taps.
        GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(false);
        TutorialManager.m_pIns.m_Enable = false;
        // These calls add a delta rather than set a total, as UpdateGem(3 - Gems) leaving exactly
        // 3 gems elsewhere shows.
        GameRunningData.m_pIns.UpdateGold(10000);
        GameRunningData.m_pIns.UpdateGem(100);
    }

    /// Into a room from the title's PK button.
    static void EnterRoom(int room)
    {
        Host.Tap("PKBtn");
        Host.Tap("Room" + room);
        Assert.NotNull(Host.Find("PKTreeViewPanel"));
    }

    /// The bracket's start, the hero's start, the begin panel's start, until the run goes.
    static void StartRound()
    {
        Host.Tap("PKTreeViewPanel/StartBtn");
        Host.Tap("CharacterPanel/StartBtn");
        Host.Wait(1f);
        Host.Tap("ItemBeginPanel", "Invoke_StartGame");
        // Polls every 0.1 s, at most 100 times (10 s), until the game is unpaused; the assertion
        // then fails if the round never began.
        for (int i = 0; i < 100 && GameUIController.m_pIns.m_PauseGame; i++) Host.Wait(0.1f);
        Assert.True(PKRunningLogic.m_pIns.IsRunning);
    }

    /// The player's weapons hit the rival until it falls.
    static void KillRival()
    {
        // Hits of 30 are repeated, at most 20, until HP is zero, because one hit can be absorbed
        // by a shield without HP loss; the wait lets the comparison panel open.
        for (int i = 0; i < 20 && Rival.HP > 0; i++) Rival.BeAttack(30);
        Host.Wait(1f);
        Assert.NotNull(Host.Find("PKContrastPanel"));
    }

    /// The hero falls, the rival stopping there and its HP bar gone, and refuses the revive (after
    /// the first-death help dialog).
    static void DieAndGiveUp()
    {
        // Up to 900 polls of 0.1 s, about 90 s, for the hero to die with no input given.
        for (int i = 0; i < 900 && !DeathControl.m_pIns.IsDead; i++) Host.Wait(0.1f);
        // The rival's distance must stay the same over the next second, so it halts while the
        // player is down.
        float rival = Rival.Length;
        Host.Wait(1f);
        Assert.Equal(rival, Rival.Length);
        Assert.False(NPCViewLogic.m_pIns.HPSprite.transform.parent.gameObject.activeSelf);
        // Taps the help dialog's Mask, at most five times, until the revive tip appears; with no
        // dialog up the loop does nothing.
        for (int i = 0; i < 5 && Host.Find("ResurrectTip") == null && Host.Find("Mask") != null; i++)
        {
            Host.Tap("Mask");
            Host.Wait(0.1f);
        }
        // Declining the revive ends the round, which must lead to the comparison panel.
        Host.Tap("NoBtn");
        Host.Wait(0.5f);
        Assert.NotNull(Host.Find("PKContrastPanel"));
    }

    /// A moment of the round; a fall is revived (after the first-death help dialog).
    static void RunOn(float seconds = 0.1f)
    {
        Host.Wait(seconds);
        // An open revive tip is accepted; otherwise, while dead with a dialog up, the dialog is
        // tapped on so a later call can accept the revive.
        if (Host.Find("ResurrectTip") != null) Host.Tap("YesBtn");
        else if (DeathControl.m_pIns.IsDead && Host.Find("Mask") != null) Host.Tap("Mask");
    }

    /// That much of the rival's running time, which stops while the player is down.
    static void RivalRunsFor(float seconds)
    {
        // Only frames where the rival's speed is positive count, so time it stands still while the
        // player is down is left out; the 1e-4 margin keeps float rounding from adding a frame. At
        // a frame time of 0.02 s, 0.4 s is 20 moving frames.
        for (float run = 0f; run < seconds - 1e-4f; )
        {
            RunOn(Time.deltaTime);
            if (Rival.CurSpeedManager.CurSpeed > 0f) run += Time.deltaTime;
        }
    }

    static void RivalRunsTo(float metres)
    {
        // At most 900 steps of 0.1 s (90 s), reviving on any fall, before the distance is checked.
        for (int i = 0; i < 900 && Rival.Length < metres; i++) RunOn();
        Assert.True(Rival.Length >= metres);
    }

    /// <summary>
    /// Row names in child order under ItemRoot; the tests read index 0 as rank 1.
    /// </summary>
    static string[] RankRows() =>
        Host.Find("RankPanel/ItemRoot").GetComponentsInChildren<RankItemInfo>().Select(r => r.Name.text).ToArray();

    [Fact]
    public void ARunsScoreRaisesTheBestRankAndPaysEachRankGainedOnce()
    {
        ToTitle();
        int gold = Gold, gems = Gems;
        // 1500 beats the rivals of ranks 5 and 4 (200, 1000), not rank 3's (5000).
        RoleRunLogic.m_pIns.CurStatisticsInfo.Score = 1500;
        // Opening the end-of-run panel settles the score against the board: 4 becomes the best
        // rank, and the restart button carries the label it has after a rise.
        UILogic.m_pIns.EndGameOpenPanel();
        Assert.Equal(4, RankLogic.m_pIns.BestRank);
        Assert.Equal("继续", Text("RestartGameTxt"));
        Host.Tap("RestartGameTxt");
        Host.Wait(4f);
        // The expected gold is written as two amounts, one per rank gained, along with 10 gems and
        // a SugarChip count of 3.
        Assert.Equal(gold + 500 + 1000, Gold);
        Assert.Equal(gems + 10, Gems);
        Assert.Equal(3, (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.SugarChip].ItemCount);

        // Opening the board again leaves gold at the same total, so ranks already paid are not
        // paid twice.
        RankPanelLogic.m_pIns.EnterRankPanel(false);
        Host.Wait(4f);
        Assert.Equal(gold + 1500, Gold);
        // The best rank must persist across a restart of the game.
        Restart();
        ToGame();
        Assert.Equal(4, RankLogic.m_pIns.BestRank);
    }

    [Fact]
    public void TheRankPanelShowsTheRivalsAndThePlayersRowClimbing()
    {
        ToTitle();
        Host.Tap("StartBtn");
        Host.Tap("RankBtn");
        // Before any run the player's row is last, under the five rivals.
        Assert.Equal(new[] { "嘟嘟", "铁面侠", "美仙老师", "小明", "棉花糖", "你" }, RankRows());

        // A score of 6000 lifts the player's row to third; rank icons follow row position 1 to 6,
        // and row index 2 shows the player's head sprite.
        RoleRunLogic.m_pIns.CurStatisticsInfo.Score = 6000;
        UILogic.m_pIns.EndGameOpenPanel();
        Host.Tap("RestartGameTxt");
        Host.Wait(1.5f);
        Assert.Equal(new[] { "嘟嘟", "铁面侠", "你", "美仙老师", "小明", "棉花糖" }, RankRows());
        var rows = Host.Find("RankPanel/ItemRoot").GetComponentsInChildren<RankItemInfo>();
        Assert.Equal(Enumerable.Range(1, 6).Select(i => "Icon_Num" + i), rows.Select(r => r.RankIcon.spriteName));
        Assert.Equal("Head_Son", rows[2].Icon.spriteName);
    }

    [Fact]
    public void ABoardFirstBuiltAfterARiseHighlightsOnlyThePlayerAndReturnsToTheResults()
    {
        ToTitle();
        RoleRunLogic.m_pIns.CurStatisticsInfo.Score = 6000;
        // The finish is reached through RealDeath with no board built yet, which must still build
        // it with the player risen to third.
        GameUIController.m_pIns.RealDeath();
        Host.Tap("RestartGameTxt");
        Host.Wait(1.5f);
        var rows = Host.Find("RankPanel/ItemRoot").GetComponentsInChildren<RankItemInfo>();
        Assert.Equal(new[] { "嘟嘟", "铁面侠", "你", "美仙老师", "小明", "棉花糖" }, rows.Select(r => r.Name.text));
        // Exactly one row, the player's, has the yellow background sprite on its first child.
        Assert.Equal(new[] { "你" }, rows.Where(r => r.transform.GetChild(0).GetComponent<UISprite>().spriteName == "Panel_Yellow").Select(r => r.Name.text));

        // The board's return button goes back to the finish panel, whose restart label is now the
        // other one.
        Host.Tap("RankPanel/ReturnBtn");
        Assert.NotNull(Host.Find("FinishPanel/ReturnBtn"));
        Assert.Equal("重新开始", Text("RestartGameTxt"));
    }

    [Fact]
    public void ThePlayersRowShowsTheBestScoreWhenTheBoardOpensAgain()
    {
        ToTitle();
        // Two runs, 150 then 180; the player's row, last of six, shows each score once the board
        // reopens from the title, so the higher second score replaces the first.
        foreach (int score in new[] { 150, 180 })
        {
            RoleRunLogic.m_pIns.CurStatisticsInfo.Score = score;
            GameUIController.m_pIns.RealDeath();
            Host.Tap("FinishPanel/ReturnBtn");
            Host.Tap("InitPanel/StartBtn");
            Host.Tap("RankBtn");
            Assert.Equal(score.ToString(), Host.Find("RankPanel/ItemRoot").GetComponentsInChildren<RankItemInfo>()[5].Score.text);
            Host.Tap("RankPanel/ReturnBtn");
            Host.Tap("CharacterPanel/ReturnBtn");
        }
    }

    /// Runs on until the rival's weapon flies back at the player from within those metres.
    static Transform ThrowWithin(float metres)
    {
        // Up to 900 steps of 0.05 s (45 s); a weapon counts when active, in flight (not kinematic)
        // and between 1 m and the given distance ahead of the hero, and none counts while the hero
        // is dead.
        for (int i = 0; i < 900; i++)
        {
            RunOn(0.05f);
            NPCWeapon weapon = Engine.Roots.Select(r => r.GetComponent<NPCWeapon>()).FirstOrDefault(w => w != null && w.gameObject.activeSelf
                && !w.GetComponent<Rigidbody>().isKinematic && w.transform.position.z > Hero.z + 1f && w.transform.position.z < Hero.z + metres);
            if (weapon != null && !DeathControl.m_pIns.IsDead) return weapon.transform;
        }
        throw new Xunit.Sdk.XunitException("no throw came");
    }

    /// Runs until the weapon is behind the player, is stopped, or the player falls; the HP it took.
    static int RunPast(Transform weapon)
    {
        int hp = RoleRunLogic.m_pIns.HP;
        // At most 60 waits of 0.05 s (3 s), stopping early once the weapon is hidden, more than 1
        // m behind the hero, or the hero dies; returns the HP lost meanwhile.
        for (int i = 0; i < 60 && weapon.gameObject.activeSelf && weapon.position.z > Hero.z - 1f && !DeathControl.m_pIns.IsDead; i++)
            Host.Wait(0.05f);
        return hp - RoleRunLogic.m_pIns.HP;
    }

    [Fact]
    public void AChangeOfLaneOrAJumpAvoidsTheRivalsThrowAndAPlayerWhoStaysFalls()
    {
        ToTitle();
        EnterRoom(1);
        StartRound();
        // The first throw, from 20 m ahead in the player's lane.
        Transform weapon = ThrowWithin(30f);
        // The weapon's x matches the hero's to two decimals, so it flies in the player's lane.
        Assert.Equal(Hero.x, weapon.position.x, 2);
        Assert.True(weapon.position.z > Hero.z + 15f);
        // A lane change left takes the hero out of its path: no HP is lost, and the round goes on.
        Host.Touch("left");
        Assert.Equal(0, RunPast(weapon));
        Assert.True(weapon.position.z < Hero.z);
        Assert.True(PKRunningLogic.m_pIns.IsRunning);

        // A nearer throw, within 8 m, is cleared by a jump instead.
        weapon = ThrowWithin(8f);
        Host.Touch("up");
        Assert.Equal(0, RunPast(weapon));
        Assert.True(weapon.position.z < Hero.z);

        // A hit takes Attack 10 / 5 × 0.8-1.2 + 3, more than the 3 HP a run starts with; none while
        // the player is still unhurtable after a revive.
        for (int i = 0; i < 5 && !DeathControl.m_pIns.IsDead; i++) RunPast(ThrowWithin(4f));
        Assert.True(DeathControl.m_pIns.IsDead);
        Assert.Equal("HP 0", Text("HPTxt"));
        // The damage tip shows the loss: 2 × 0.8 + 3 = 4.6 up to 2 × 1.2 + 3 = 5.4, so -5 or -4 is
        // accepted.
        Assert.InRange(int.Parse(Text("HPTipReduceTxt")), -5, -4);
    }

    [Fact]
    public void ARoundEndsAtTheRoadsEndInTheComparisonOfItsTheme()
    {
        ToTitle();
        EnterRoom(1);
        string theme = Text("PKTreeViewPanel/ThemeName");
        StartRound();
        // Up to 1500 steps of 0.1 s (150 s), reviving on each fall, until the round stops; one of
        // the two must then be at 500 m or more.
        for (int i = 0; i < 1500 && PKRunningLogic.m_pIns.IsRunning; i++) RunOn();
        Assert.True(Mathf.Max(RoleRunLogic.m_pIns.CurStatisticsInfo.Length, Rival.Length) >= 500f);
        Host.Wait(1f);
        Assert.NotNull(Host.Find("PKContrastPanel"));
        Assert.Equal(theme, Text("PlayerItem/GoalName"));
        Assert.Equal(theme, Text("NPCItem/GoalName"));
        // Exactly one side shows a win mark, and the replay button appears only when the rival
        // won.
        bool win = Host.Find("PlayerItem/WinRoot") != null;
        Assert.Equal(!win, Host.Find("NPCItem/WinRoot") != null);
        Assert.Equal(!win, Host.Find("AgainBtn") != null);
    }

    [Fact]
    public void AWinGoesOnInTheBracketAndTheChampionGetsTheAwards()
    {
        ToTitle();
        EnterRoom(3);
        int gems = Gems;
        // Three rounds in room 3, each won by killing the rival; each time the bracket marks that
        // rival beaten, and the start button remains only while a round is left.
        foreach (int round in new[] { 1, 2, 3 })
        {
            StartRound();
            KillRival();
            Assert.NotNull(Host.Find("PlayerItem/WinRoot"));
            Assert.NotNull(Host.Find("PlayerItem/OneDeathObj"));
            Assert.Null(Host.Find("AgainBtn"));
            Host.Tap("ContinueBtn");
            Assert.NotNull(Host.Find("PKTreeViewPanel"));
            Assert.NotNull(Host.Find("Rival" + round + "/Win"));
            Assert.Equal(round < 3, Host.Find("PKTreeViewPanel/StartBtn") != null);
        }
        // After the third win the champion panel shows an award of 30 and gems rise by 30;
        // CurModelID returns to 0, and the room then shows no progress text.
        Assert.NotNull(Host.Find("PKChampingPanel"));
        Assert.Equal("X30", Text("Award1/Count"));
        Assert.Equal(gems + 30, Gems);
        Assert.Equal(0, PKLogic.m_pIns.PKProgressInfoObj.CurModelID);
        Host.Tap("PKChampingPanel/RestartBtn");
        Assert.NotNull(Host.Find("PKEntrancePanel"));
        Assert.Null(Host.Find("Room3/ProgressTxt"));
    }

    [Fact]
    public void ALostRoundOffersAPaidReplayRefusedWhenShort()
    {
        ToTitle();
        EnterRoom(3);
        // Kept so the replay can be checked to face the same rival.
        PKNPCType rival = PKLogic.m_pIns.NPCType;
        StartRound();
        DieAndGiveUp();
        Assert.NotNull(Host.Find("NPCItem/WinRoot"));
        Assert.Equal("5", Text("AgainCostTxt"));

        // Gems are set to 3 by adding the difference, below the replay cost of 5, so the tap
        // changes nothing.
        GameRunningData.m_pIns.UpdateGem(3 - Gems);
        Host.Tap("AgainBtn");
        Assert.Equal(3, Gems);
        Assert.NotNull(Host.Find("PKContrastPanel"));

        // With 13 gems the replay costs 5, leaving 8, and reopens the hero panel against the same
        // rival from the first turn.
        GameRunningData.m_pIns.UpdateGem(10);
        Host.Tap("AgainBtn");
        Assert.Equal(8, Gems);
        Assert.NotNull(Host.Find("CharacterPanel"));
        Assert.Equal(rival, PKLogic.m_pIns.NPCType);
        Assert.Equal(PKLogic.FirstTurn, PKRunningLogic.m_pIns.TurnID);

        int gold = Gold;
        Host.Tap("CharacterPanel/StartBtn");
        Host.Wait(1f);
        Host.Tap("ItemBeginPanel", "Invoke_StartGame");
        // A second loss, given up and continued, ends the room: the lose panel shows, gold rises
        // by 800, progress resets and the rival is hidden.
        DieAndGiveUp();
        Host.Tap("ContinueBtn");
        Assert.NotNull(Host.Find("PKLoseOrGiveUpPanel/LoseTitle"));
        Assert.Equal(gold + 800, Gold);
        Assert.Equal(0, PKLogic.m_pIns.PKProgressInfoObj.CurModelID);
        Assert.False(Rival.gameObject.activeSelf);
    }

    [Fact]
    public void EnteringARoomPaysItsFeeOrAFreeEntryAndRefusesWhenShort()
    {
        // No ToTitle here, so no gold is added; the first tap on Room1 is refused and the bracket
        // stays closed.
        ToGame();
        TutorialManager.m_pIns.m_Enable = false;
        Host.Tap("PKBtn");
        Host.Tap("Room1");
        Assert.Null(Host.Find("PKTreeViewPanel"));
        Assert.Equal(0, PKLogic.m_pIns.PKProgressInfoObj.CurModelID);

        // After 600 is added, entering leaves 100 gold.
        GameRunningData.m_pIns.UpdateGold(600);
        Host.Tap("Room1");
        Assert.Equal(100, Gold);
        Host.Tap("PKTreeViewPanel/ReturnBtn");
        Assert.Equal("第1轮", Text("Room1/ProgressTxt"));
        // Entering Room1 again while its progress is kept costs nothing more.
        Host.Tap("Room1");
        Assert.Equal(100, Gold);

        // The VIP data is refreshed to read the free entries left for room 2, which its fee label
        // must show.
        var vip = Singleton<VipRunningData>.Instance;
        vip.UpdateVipLevel();
        vip.RefreshCurVipInfo();
        int free = vip.FreeCountPKRoom2;
        Host.Tap("PKTreeViewPanel/ReturnBtn");
        Assert.Equal("免费" + free + "次", Text("Room2/FeeTxt"));
        // Room 2 spends a free entry instead of gold, and CurModelID becomes 2.
        Host.Tap("Room2");
        Assert.Equal(100, Gold);
        Assert.Equal(free - 1, vip.FreeCountPKRoom2);
        Assert.Equal(2, PKLogic.m_pIns.PKProgressInfoObj.CurModelID);
    }

    [Fact]
    public void TheRivalsDashShieldAndTitanLastTheirTime()
    {
        ToTitle();
        EnterRoom(1);
        StartRound();
        // If the rival's skill lengthens item effects, its result for a zero base is added to each
        // expected duration; otherwise that extra is 0.
        float more = Rival.CurSkill is NPCSkillMoreTime4Item skill ? skill.UseMoreTime4ItemSkill(0f) : 0f;

        // The dash starts by 40 m at speed times DashRate and ends between 2.8 and 3.2 s, plus the
        // extra, of the rival's own running.
        RivalRunsTo(40f);
        Assert.True(Rival.BeInDash);
        Assert.Equal(Rival.CurSpeedManager.speed * Rival.CurSpeedManager.DashRate, Rival.CurSpeedManager.CurSpeed, 3);
        RivalRunsFor(2.8f + more);
        Assert.True(Rival.BeInDash);
        RivalRunsFor(0.4f);
        Assert.False(Rival.BeInDash);

        // The shield at 120 m takes one hit of 10 with no HP loss and breaks; the next hit costs
        // 10.
        RivalRunsTo(120f);
        Assert.True(Rival.BeInShield);
        int hp = Rival.HP;
        Rival.BeAttack(10);
        Assert.Equal(hp, Rival.HP);
        Assert.False(Rival.BeInShield);
        Rival.BeAttack(10);
        Assert.Equal(hp - 10, Rival.HP);

        // Under the titan at 200 m a hit costs nothing; it lasts between 3.8 and 4.2 s plus the
        // extra.
        RivalRunsTo(200f);
        Assert.True(Rival.BeInTitan);
        Rival.BeAttack(10);
        Assert.Equal(hp - 10, Rival.HP);
        RivalRunsFor(3.8f + more);
        Assert.True(Rival.BeInTitan);
        RivalRunsFor(0.4f);
        Assert.False(Rival.BeInTitan);
    }

    [Fact]
    public void HitsFlashTheRivalsTextureAndItsHPBarFollowsIt()
    {
        ToTitle();
        EnterRoom(1);
        StartRound();
        Host.Wait(3f);
        // Every material of the rival's model is captured with its texture before the hit.
        var materials = Rival.CurRoleTexture.GetModelRendererLst().SelectMany(r => r.materials).ToArray();
        var before = materials.Select(m => m.mainTexture).ToArray();
        // A hit of 15 swaps each material's texture for Texture2Change and drops the bar to 45/60
        // = 0.75, 15 off a full 60; a second later the old textures are back.
        Rival.BeAttack(15);
        Assert.All(materials, m => Assert.Same(Rival.CurRoleTexture.Texture2Change, m.mainTexture));
        Assert.Equal(45f / 60f, NPCViewLogic.m_pIns.HPSprite.fillAmount, 3);
        Host.Wait(1f);
        Assert.Equal(before, materials.Select(m => m.mainTexture).ToArray());

        // With the rival ahead of the player, its bar is shown and placed at the rival's position
        // plus HPBarOffset in x and y.
        Transform bar = NPCViewLogic.m_pIns.HPSprite.transform.parent;
        Vector3 over = Rival.transform.position + Rival.HPBarOffset;
        Assert.True(Rival.transform.position.z > RoleControl.m_pIns.transform.position.z);
        Assert.True(bar.gameObject.activeSelf);
        Assert.Equal(over.x, bar.position.x, 2);
        Assert.Equal(over.y, bar.position.y, 2);
    }
}
