/*
 * Drives the hero selection screen and the panels reached from it through taps, checking labels,
 * prices and the saved hero and suit state. Each test starts with ToCharacterScreen, which sets
 * gold and candy (the gem currency) to exact amounts and browses to one hero. Tap then lets a
 * tenth of a second pass so the panel reacts before assertions read it. Purchases needing real
 * money show up only as Billing calls on the Android bridge, and stay unpaid here since no
 * purchase is marked to pay.
 */
using System.Linq;
using GameLogicNew.RoleLogicNew;
using UnityEngine;
using Xunit;

public class PanelsTest : GameTest
{
    static HERO_STATE State(int hero) => GameRunningData.m_pIns.LoadedHeroInfoMap[hero].RoleRunningInfoObj.HeroState;
    /// <summary>
    /// The hero the screen shows, as a hero type number; browsing follows the numeric order of the
    /// hero types.
    /// </summary>
    static int Seen => CharacterPanelLogic.m_pIns.PreSeeRoleType;

    static void Tap(string name, string method = null)
    {
        Host.Tap(name, method);
        Host.Wait(0.1f);
    }

    /// A player past the tutorial, with the coins and candy given, on the character screen's hero.
    void ToCharacterScreen(int hero = HeroType.BHSon, int gold = 0, int gems = 0)
    {
        ToGame();
        // The tutorial is switched off in the saved config and the game restarted, so the session
        // begins with it already off.
        GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(false);
        Restart();
        ToGame();
        // UpdateGold and UpdateGem add a delta, so adding the target minus the current amount sets
        // it exactly: with 9999 wanted and 200 held, 9799 is added.
        GameRunningData.m_pIns.UpdateGold(gold - Gold);
        GameRunningData.m_pIns.UpdateGem(gems - Gems);
        Tap("InitPanel/StartBtn");
        // The screen opens on whatever hero it opens on; the loops below first step back past any
        // higher-numbered hero, then forward to the target, which must be one the screen lists or
        // the forward loop never stops.
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
        while (Seen > hero) Tap("LastRoleBtn");
        while (Seen != hero) Tap("NextRoleBtn");
    }

    [Fact]
    public void BrowsesTheHeroesWithStatePriceLevelAndSkill()
    {
        ToCharacterScreen();
        // BHSon is the first hero, so there is nothing to go back to.
        Assert.False(Shown("LastRoleBtn"));
        Assert.Equal("大头儿子", Text("HeroNameTxt"));
        Assert.Equal("LV:1", Text("HeroCurLevel"));
        Assert.Equal("道具持续时间延长0.1秒", Text("HeroSkillDes"));
        Assert.True(Shown("EquipCharacter"));

        Tap("NextRoleBtn");
        Assert.Equal(HeroType.Panada, Seen);
        Assert.Equal("熊猫嘟嘟", Text("HeroNameTxt"));
        Assert.True(Shown("UnlockCharacter"));
        Assert.True(Shown("button_Unlock"));
        Assert.False(Shown("button_Upgrade"));
        // Panada, next after BHSon, is still locked: its coin price and a chip count of none out
        // of 50 show, and the unlock button takes the upgrade button's place.
        Assert.Equal("150", Text("text_PanelUnlockCost"));
        Assert.Equal("0", Text("text_CurRoleChipNum"));
        Assert.Equal("/50", Text("text_CurRoleNeedChipNum"));

        while (Seen != HeroType.IronFaceMan) Tap("NextRoleBtn");
        // IronFaceMan is the last hero, with MeiXian just before it.
        Assert.False(Shown("NextRoleBtn"));
        Tap("LastRoleBtn");
        Assert.Equal(HeroType.MeiXian, Seen);
    }

    [Fact]
    public void UnlocksAHeroWithCoinsOnlyWhenThePriceIsHeld()
    {
        ToCharacterScreen(HeroType.BHFather, gold: 9999);
        // 9999 is one short of BHFather's price, so the tap changes nothing.
        Tap("UnlockCharacter");
        Assert.Equal(HERO_STATE.UNACTIVE, State(HeroType.BHFather));
        Assert.Equal(9999, Gold);

        GameRunningData.m_pIns.UpdateGold(1);
        Tap("UnlockCharacter");
        // At exactly 10000 the unlock goes through, takes it all and makes the hero the equipped,
        // current one.
        Assert.Equal(HERO_STATE.EQUIP, State(HeroType.BHFather));
        Assert.Equal(0, Gold);
        Assert.Equal(HeroType.BHFather, GameRunningData.m_pIns.CurHeroType);
        Assert.Equal("恭喜获得小头爸爸", Text("UnlockSuccessTip/RoleNameTxt"));
        Assert.False(Shown("button_Unlock"));
        Assert.True(Shown("EquipCharacter"));

        // Going back to an owned hero puts it in use again.
        Tap("LastRoleBtn");
        Tap("LastRoleBtn");
        Assert.Equal(HeroType.BHSon, GameRunningData.m_pIns.CurHeroType);
        Assert.Equal(HERO_STATE.ACTIVE, State(HeroType.BHFather));
    }

    [Fact]
    public void TheIronFaceHeroIsNotSoldForCandyButLeadsToHisPackage()
    {
        ToCharacterScreen(HeroType.IronFaceMan, gems: 200);
        // With 200 candy held nothing is spent: this hero's unlock opens the package offer
        // instead.
        Tap("UnlockCharacter");
        Assert.Equal(200, Gems);
        Assert.Equal(HERO_STATE.UNACTIVE, State(HeroType.IronFaceMan));
        Assert.True(Shown("NewYearPackageTip"));
    }

    [Fact]
    public void AHeroAndItsSuitStillShortAfterTheGemExchangeExchangeOnceAndOfferAPack()
    {
        ToCharacterScreen(HeroType.XiaoMing, gold: 10000, gems: 120);
        Tap("button_Unlock");
        Assert.StartsWith("金币不足，使用60棒棒糖", Text("UnlockNewRoleTip/NotEnoughTxt"));
        Host.Tap("UnlockNewRoleTip", "Invoke_BuyRoleAndSuit");
        Assert.Equal(60, Gems);
        // The exchange happens once, 60 candy for 25000 coins (10000 to 35000); the hero and suit
        // together still cost more, so a pack is offered through billing, and unpaid the hero
        // stays locked.
        Assert.Equal(35000, Gold);
        Assert.Contains(AndroidJavaObject.Calls, c => c.Contains("Billing"));
        Host.Wait(0.5f);
        Assert.Equal(HERO_STATE.UNACTIVE, State(HeroType.XiaoMing));
    }

    [Fact]
    public void TheUnlockWindowSellsAHeroForCandyOrOffersAPack()
    {
        ToCharacterScreen(HeroType.MeiXian, gems: 99);
        Tap("button_Unlock");
        Assert.True(Shown("UnLockCharacterWin"));
        // MeiXian costs 100 candy, one more than held, so the enough part is hidden and the other
        // part only starts a billing that stays unpaid.
        Assert.Equal("100", Text("PriceTxt"));
        Assert.False(Shown("EnoughObj"));
        Assert.StartsWith("棒棒糖不足", Text("NotEnoughTxt"));
        Tap("NotEnoughObj");
        Assert.Contains(AndroidJavaObject.Calls, c => c.Contains("Billing"));
        Host.Wait(0.5f);
        Assert.Equal(HERO_STATE.UNACTIVE, State(HeroType.MeiXian));

        GameRunningData.m_pIns.UpdateGem(1);
        Tap("button_Unlock");
        // With exactly 100 the purchase takes all of it, closes the window and equips the hero.
        Tap("EnoughObj");
        Assert.False(Shown("UnLockCharacterWin"));
        Assert.Equal(HERO_STATE.EQUIP, State(HeroType.MeiXian));
        Assert.Equal(0, Gems);
        Assert.False(Shown("button_Unlock"));
    }

    [Fact]
    public void PreviewsASuitAndWearsItOnceBoughtWithCandy()
    {
        ToCharacterScreen(gems: 200);
        // SuitTwoObj previews suit 3 without wearing it: the worn index stays 1 while the model's
        // head bone gets one attached piece, and the counter shows none of the 100 videos this
        // suit can also be unlocked with.
        Tap("SuitTwoObj");
        var suitChange = Singleton<ChangeSuitManager>.Instance;
        Assert.Equal(3, suitChange.ThisRolePreviewSuitIndex(HeroType.BHSon));
        Assert.Equal(1, suitChange.ThisRoleNowSuitIndex(HeroType.BHSon));
        Assert.Equal(1, CharacterManager.m_pIns[0].transform.Find("BH_Huluwa_Head").childCount);
        Assert.Equal("0 / 100", Text("AdvTimesAndMax"));

        Tap("suitBtn");
        Assert.True(Shown("BuySuitCandyEnoughObj"));
        Tap("BuyButton");
        // All 200 candy go, so the suit costs exactly 200, and buying both unlocks and wears it.
        Assert.Equal(0, Gems);
        Assert.True(suitChange.RoleThisSuitIsUnlock(HeroType.BHSon, 3));
        Assert.Equal(3, suitChange.ThisRoleNowSuitIndex(HeroType.BHSon));
        Assert.Equal("金刚装", Text("GetClothesSuccessPopTip/suitNameTxt"));

        // The default suit can be put back on.
        Tap("SuitTwoObj");
        Assert.Equal(1, suitChange.ThisRoleNowSuitIndex(HeroType.BHSon));
    }

    [Fact]
    public void ACoinSuitShortOfCoinsIsBoughtAfterTheOfferedExchange()
    {
        ToCharacterScreen(HeroType.BHMother, gold: 20000, gems: 30);
        Tap("ChangeSuitBtnObj");
        Tap("suitBtn");
        Assert.True(Shown("BuySuitCandyNotEnoughObj"));
        // 20000 coins are 10000 short and the exchange offered is 30 candy for 10000; buying
        // empties both, so this suit costs 30000 coins.
        Assert.Equal("金币不足，使用30棒棒糖兑换10000金币", Text("BuySuitNeedCandyToBuy"));
        Tap("BuyButton");
        Assert.Equal(0, Gold);
        Assert.Equal(0, Gems);
        Assert.True(Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(HeroType.BHMother, 2));
    }

    [Fact]
    public void ACandySuitShortOfCandyOffersAPackAndStaysLockedWhenUnpaid()
    {
        ToCharacterScreen(gems: 10);
        Tap("SuitTwoObj");
        Tap("suitBtn");
        // With 10 of the 200 candy needed, the pop-up offers the 250-candy pack, the same
        // Billing(17) that PaymentTest pays 250 candy for; unpaid, the suit stays locked and the
        // candy untouched.
        Assert.Equal("棒棒糖不足，是否购买250棒棒糖？", Text("BuySuitNeedCandyToBuy"));
        Tap("BuyButton");
        Host.Wait(0.5f);
        Assert.Contains(AndroidJavaObject.Calls, c => c.EndsWith("Billing(17)"));
        Assert.False(Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(HeroType.BHSon, 3));
        Assert.Equal(10, Gems);

        // Once the candy is held, the pop-up offers the suit alone.
        GameRunningData.m_pIns.UpdateGem(190);
        Tap("suitBtn");
        Assert.True(Shown("BuySuitCandyEnoughObj"));
        Assert.DoesNotContain("棒棒糖不足", Host.Show());
    }

    [Fact]
    public void TheRunsHeroWearsTheSuitUnlockedByVideos()
    {
        ToCharacterScreen();
        // 100 successful videos meet the count BHSon's suit asks for, so it is taken as an
        // achievement without paying.
        ALBERIXManager.sharedInstance.AllVideoAdvSuccessTime = 100;
        Tap("SuitTwoObj");
        Tap("AdvUnlockAchieveBtn");
        Tap("CharacterPanel/StartBtn");
        Tap("ItemBeginPanel/StartBtn");
        // The model spawned for the run carries the suit's head piece, so the worn suit reaches
        // the run, not only the preview.
        Assert.Equal(1, Host.Find("RoleControl/BHSon/BH_Huluwa_Head").transform.childCount);
    }

    [Fact]
    public void UnlocksASuitOnceEnoughVideosAreWatched()
    {
        ToCharacterScreen(HeroType.BHFather);
        ALBERIXManager.sharedInstance.AllVideoAdvSuccessTime = 49;
        Tap("ChangeSuitBtnObj");
        // BHFather's suit needs 50 videos; at 49 the label shows the count but no unlock button.
        Assert.Equal("49 / 50", Host.Find("AdvTimesAndMax").GetComponent<UILabel>().text);
        Assert.False(Shown("AdvUnlockAchieveBtn"));

        ALBERIXManager.sharedInstance.AllVideoAdvSuccessTime = 50;
        // The suit view is tapped closed and open again so it is shown with the new count.
        Tap("ChangeSuitBtnObj");
        Tap("ChangeSuitBtnObj");
        Tap("AdvUnlockAchieveBtn");
        Assert.True(Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(HeroType.BHFather, 2));
        Assert.False(Shown("AdvUnlockObj"));
    }

    [Fact]
    public void TheFullLevelPreviewShowsLevelThirtyUntilCancelled()
    {
        ToCharacterScreen();
        // FullTxt toggles a level-30 preview that replaces the skill text and shows the wing; the
        // button's sprite switches to the cancel one and back.
        Tap("FullTxt");
        Assert.Equal("LV:30", Text("HeroCurLevel"));
        Assert.Equal("满级预览", Text("HeroSkillDes"));
        Assert.Equal("Text_Quxiao", Host.Find("FullTxt").GetComponent<UISprite>().spriteName);
        Assert.True(CharacterManager.m_pIns.GetPosAnim(0).Wing.activeSelf);

        Tap("FullTxt");
        Assert.Equal("LV:1", Text("HeroCurLevel"));
        Assert.Equal("Text_Full level", Host.Find("FullTxt").GetComponent<UISprite>().spriteName);
        Assert.False(CharacterManager.m_pIns.GetPosAnim(0).Wing.activeSelf);
    }

    [Fact]
    public void UpgradesTheHeroForItsPriceAndComesBack()
    {
        ToCharacterScreen(gold: 1500);
        Tap("button_Upgrade");
        Assert.Equal(PANEL_NAME.UPGRADE_PANEL, UILogic.m_pIns.CurPanelName);
        // The first level costs 1000: from 1500 it leaves 500, and the next level costs more than
        // that, so the second tap changes neither coins nor level.
        Assert.Equal("1000", Text("PriceTxt"));
        Tap("UpgradeBtn");
        Assert.Equal(500, Gold);
        Assert.Equal("LV:2", Text("CurLevelTxt"));
        Tap("UpgradeBtn");
        Assert.Equal(500, Gold);
        Assert.Equal("LV:2", Text("CurLevelTxt"));

        Tap("UpgradePanel/ReturnBtn");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal("LV:2", Text("HeroCurLevel"));
    }

    [Fact]
    public void OpensTheOtherPanelsFromTheCharacterScreenAndComesBack()
    {
        ToCharacterScreen();
        // Each entry names the button, the panel it must open, the object tapped to return and the
        // method used; the item begin panel returns by bringing the last panel back instead of a
        // return handler.
        foreach (var (button, panel, back, method) in new[]
        {
            ("PowerupsBtn", PANEL_NAME.POWERUPS_PANEL, "PowerupsPanel", "Invoke_Return"),
            ("StartBtn", PANEL_NAME.ITEMBEGIN_PANEL, "ItemBeginPanel", "Invoke_BringLastPanelIn"),
            ("RankBtn", PANEL_NAME.RANK_PANEL, "RankPanel", "Invoke_Return"),
            ("LanternBtn", PANEL_NAME.LANTERNSHOPPANEL, "LanternShopPanel", "Invoke_Return"),
        })
        {
            Tap("CharacterPanel/" + button);
            Assert.Equal(panel, UILogic.m_pIns.CurPanelName);
            // The character screen is hidden while another panel is up and shown again on return.
            Assert.False(Shown("CharacterPanel"));
            Tap(back, method);
            Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
            Assert.True(Shown("CharacterPanel"));
        }
        Tap("CharacterPanel/ReturnBtn");
        Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
    }

    [Fact]
    public void ExchangesCandyForCoinsInThePowerUpsPanel()
    {
        ToCharacterScreen(gems: 59);
        Tap("CharacterPanel/PowerupsBtn");
        Tap("GoldTab");
        Assert.True(Shown("ExchangeCoin2"));
        Assert.False(Shown("PowerupsPanel/Prop"));
        // With 59 candy the second offer is refused and nothing changes, while the first takes 30
        // candy for 10000 coins.
        Tap("ExchangeCoin2");
        Assert.Equal(59, Gems);
        Assert.Equal(0, Gold);
        Tap("ExchangeCoin1");
        Assert.Equal(29, Gems);
        Assert.Equal(10000, Gold);
        Assert.Equal("金币X10000", Text("ExchangeCoinSuccessTip/coinNumTxt"));
    }

    [Fact]
    public void PanelsComeBackInReverseOrderAndExPanelForgetsTheLast()
    {
        ToGame();
        var ui = UILogic.m_pIns;
        // BringIn shows a panel and PushPanel records the one to return to, so the stack holds
        // INIT_PANEL, CHARACTER_PANEL and POWERUPS_PANEL in that order while UPGRADE_PANEL is up.
        ui.BringIn(PANEL_NAME.CHARACTER_PANEL);
        ui.PushPanel(PANEL_NAME.INIT_PANEL);
        ui.BringIn(PANEL_NAME.POWERUPS_PANEL);
        ui.PushPanel(PANEL_NAME.CHARACTER_PANEL);
        ui.BringIn(PANEL_NAME.UPGRADE_PANEL);
        ui.PushPanel(PANEL_NAME.POWERUPS_PANEL);
        // ExPanel drops the latest entry, POWERUPS_PANEL, so the next return lands on
        // CHARACTER_PANEL and hides the upgrade panel.
        ui.ExPanel();
        ui.BringLastPanelIn();
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, ui.CurPanelName);
        Assert.True(Shown("CharacterPanel"));
        Assert.False(Shown("UpgradePanel"));
        ui.BringLastPanelIn();
        // After INIT_PANEL comes back nothing is left to return to, and this extra call must leave
        // the initial panel up.
        ui.BringLastPanelIn();
        Assert.Equal(PANEL_NAME.INIT_PANEL, ui.CurPanelName);
        Assert.True(Shown("InitPanel"));

        // The lottery slot comes from its prefab once, hidden.
        var slot = ui.GetQZLotteryPanel();
        Assert.False(slot.activeSelf);
        Assert.Same(slot, ui.GetQZLotteryPanel());
    }
}
