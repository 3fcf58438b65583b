/*
 * Drives the shop, pack, lantern, month-card, redeem-code, VIP and title-screen flows through the
 * UI and checks the currency, item and panel state each one leaves. Small helpers set currency to
 * an exact balance, open a panel, poll until a condition holds, read the award labels of a tip and
 * fill in the redeem dialog. Purchases go through a fake Android device: `PayNextPurchase` must be
 * called before a purchase for it to succeed. Several tests call `Restart` and then `ToGame` to
 * check that results last across a restart.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class ShopsTest : GameTest
{
    /// <summary>
    /// Reads the live count of the lantern collection item, so each read reflects purchases made
    /// since the last one.
    /// </summary>
    static int Lanterns => GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount;

    /// <summary>
    /// Adds the difference between the target and the current balance, so it can lower a balance as
    /// well as raise it; at 800 gold, a target of 299 calls AddCurrency(-501).
    /// </summary>
    static void SetCurrency(CURRENCY_TYPE type, int value) =>
        GameRunningData.m_pIns.CurrencyInfoMap[type].AddCurrency(value - GameRunningData.m_pIns.CurrencyInfoMap[type].CurrencyValue);

    static void Open(PANEL_NAME panel, string name)
    {
        // Registers the panel under its name before bringing it in, in the same order the first
        // test follows by hand.
        UILogic.m_pIns.RegistPanel(panel, name);
        UILogic.m_pIns.BringIn(panel);
    }

    /// Runs frames until the condition holds, giving the game server's answers time to arrive.
    static void WaitFor(Func<bool> condition)
    {
        // Tries up to 300 times, each try advancing 0.1 s of game time and sleeping 10 ms of real
        // time, so a condition that never holds costs about 30 s of game time before the final
        // assert fails the test.
        for (int i = 0; i < 300 && !condition(); i++)
        {
            Host.Wait(0.1f);
            // The real sleep is separate from the game-time wait, so work that runs outside the
            // game loop can also move forward.
            Thread.Sleep(10);
        }
        Assert.True(condition());
    }

    [Fact]
    public void AStartItemIsBoughtWithGoldAndAShortfallOffersTheGemExchange()
    {
        ToGame();
        // The start-item panel needs registering, `RegistItemBegin` and `InitShow` before it is
        // brought in.
        UILogic.m_pIns.RegistPanel(PANEL_NAME.ITEMBEGIN_PANEL, "ItemBeginPanel");
        GameRunningData.m_pIns.RegistItemBegin();
        ItemBeginPanelLogic.m_pIns.InitShow();
        UILogic.m_pIns.BringIn(PANEL_NAME.ITEMBEGIN_PANEL);
        // Only the first currency of the price is used; the next line pins it to gold.
        var price = ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(ItemType.IBPlane)[0];
        Assert.Equal(CURRENCY_TYPE.GOLD, price.CurrencyType);
        int planes = ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IBPlane);
        // Gold is set one short of the price to force a shortfall, while 500 gems is enough for
        // the exchange button to show.
        SetCurrency(CURRENCY_TYPE.GOLD, price.CurrencyValue - 1);
        SetCurrency(CURRENCY_TYPE.GEM, 500);

        Host.Tap("BuyIBPlaneBtn");
        Assert.Equal(planes, ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IBPlane));
        Assert.Equal(price.CurrencyValue - 1, Gold);
        Assert.True(Shown("NeedMoreCoinCandyTip"));
        Assert.True(Shown("GemExCoinBtn"));

        Host.Tap("NeedMoreCoinCandyTip", "Invoke_GemExCoin");
        Assert.False(Shown("NeedMoreCoinCandyTip"));
        // The exchange sizes its gem cost and coin gain from the item's price, so afterwards gold
        // covers the purchase that follows.
        Assert.Equal(500 - PopPackageLogic.m_pIns.GetNeedGems(price.CurrencyValue), Gems);
        Assert.Equal(price.CurrencyValue - 1 + PopPackageLogic.m_pIns.GetExchangeCoins(price.CurrencyValue), Gold);

        int gold = Gold;
        Host.Tap("BuyIBPlaneBtn");
        Assert.Equal(planes + 1, ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IBPlane));
        Assert.Equal(gold - price.CurrencyValue, Gold);
        Assert.Equal((planes + 1).ToString(), ItemBeginPanelLogic.m_pIns.SurplusNumber[0].text);

        // A player who already holds the most there can be is not charged.
        ItemClassManager.m_pIns.GetItem(ItemType.IBPlane, ItemClassManager.m_pIns.ItemConfigObj.MaxNumMap[ItemType.IBPlane] - planes - 1);
        // Gold is set to exactly the price, so any charge at the cap would show up as a lower
        // balance.
        SetCurrency(CURRENCY_TYPE.GOLD, price.CurrencyValue);
        Host.Tap("BuyIBPlaneBtn");
        Assert.Equal((int)price.CurrencyValue, Gold);
    }

    [Fact]
    public void WithTooFewGemsToExchangeTheOfferIsAGemPackForTheShortfall()
    {
        ToGame();
        // With 12 gems, the 12000-gold shortfall cannot be met by exchange, so the tip offers a
        // gem pack instead of the exchange button.
        SetCurrency(CURRENCY_TYPE.GEM, 12);
        PopPackageLogic.m_pIns.ShowNeedMoreCoinCandy(CURRENCY_TYPE.GOLD, 12000);
        var tip = Host.Find("NeedMoreCoinCandyTip").GetComponent<NeedMoreCoinCandyTip>();
        Assert.True(tip.BuyGemIAPBtn.activeSelf);
        Assert.False(tip.GemExCoinBtn.activeSelf);
        Assert.Equal("60", tip.GemNum_Text.text);
        Assert.Equal(PayType.Item10, PopPackageLogic.m_pIns.curBuyIndex);

        // A gem shortfall reuses the same tip but picks a different pack and need figure.
        PopPackageLogic.m_pIns.ShowNeedMoreCoinCandy(CURRENCY_TYPE.GEM, 120);
        Assert.Equal(PayType.Item11, PopPackageLogic.m_pIns.curBuyIndex);
        Assert.Equal("150", tip.NeedNumber.text);
        Host.Tap("NeedMoreCoinCandyTip", "Invoke_GetMoreCoinCandyNO");
        Assert.False(Shown("NeedMoreCoinCandyTip"));
    }

    [Fact]
    public void AShopItemIsUpgradedForItsPriceUntilTheGoldRunsShort()
    {
        ToGame();
        Open(PANEL_NAME.POWERUPS_PANEL, "PowerupsPanel");
        var item = PowerupsPanelLogic.m_pIns.UpgradeItems.First(i => i.CurItemType == ItemType.ICPMagnet);
        item.Init();
        int level = ItemClassManager.m_pIns.GetCurLevel(ItemType.ICPMagnet);
        // Takes the first non-zero part of the upgrade price and sets that currency to exactly it,
        // so a successful upgrade leaves a balance of 0.
        var price = ItemClassManager.m_pIns.GetCurrencyNeed4Upgrade(ItemType.ICPMagnet).First(p => p.CurrencyValue > 0);
        SetCurrency(price.CurrencyType, price.CurrencyValue);

        Assert.True(item.Invoke_UpgradeItem());
        Assert.Equal(level + 1, ItemClassManager.m_pIns.GetCurLevel(ItemType.ICPMagnet));
        Assert.Equal(0, (int)GameRunningData.m_pIns.CurrencyInfoMap[price.CurrencyType].CurrencyValue);
        Assert.Equal((level + 1).ToString(), item.CurLevel.text);

        // With the balance at 0, the next upgrade is refused, the level stays put and the
        // shortfall tip opens.
        Assert.False(item.Invoke_UpgradeItem());
        Assert.Equal(level + 1, ItemClassManager.m_pIns.GetCurLevel(ItemType.ICPMagnet));
        Assert.True(Shown("NeedMoreCoinCandyTip"));
    }

    [Fact]
    public void LanternsBuyASuitAndGiftsAndTooFewShowTheFailure()
    {
        ToGame();
        var lanterns = Singleton<LanternLogic>.Instance;
        var suit = lanterns.RoleClothesMap[0];
        var gift1 = lanterns.LanternGiftMap[0];
        var gift3 = lanterns.LanternGiftMap[2];
        // Adds exactly enough lanterns to reach the suit cost plus both gift keys; with a cost of
        // 10, keys 3 and 5 and 4 held, it adds 14 for a total of 18.
        GameRunningData.m_pIns.CollectionManager.GetItem(StudyItemType.LANTERN, suit.LanternNeed + gift1.Key + gift3.Key - Lanterns);
        Open(PANEL_NAME.LANTERNSHOPPANEL, "LanternShopPanel");

        Assert.Equal("7", CharacterPanelLogic.m_pIns.CanExchangeTypeNumText.text);
        Host.Tap("Suit1/ExchangeBtn");
        Assert.Equal("6", CharacterPanelLogic.m_pIns.CanExchangeTypeNumText.text);
        Assert.Equal(gift1.Key + gift3.Key, Lanterns);
        Assert.True(Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(suit.RoleNum, suit.SuitNum));
        // A bought suit is hidden, while an exchanged gift can be either repeatable or one-time,
        // as the checks after the second tab show.
        Assert.False(Shown("Suit1"));

        int gold = Gold, gems = Gems;
        Host.Tap("SpringFestivalGiftTab");
        Host.Tap("Gift1/ExchangeBtn");
        Assert.Equal(new[] { "X" + gift1.Value[ChipType.Coin] }, AwardsShown("ExchangeAwardSuccessTip"));
        Host.Tap("ExchangeAwardSuccessTip", "Invoke_CloseExPanel");
        Host.Tap("Gift3/ExchangeBtn");
        Assert.Equal(0, Lanterns);
        Assert.Equal(gold + gift1.Value[ChipType.Coin] + gift3.Value[ChipType.Coin], Gold);
        Assert.Equal(gems + gift3.Value[ChipType.Gem], Gems);
        // Gift1 stays listed after exchange while Gift3 is removed.
        Assert.True(Shown("Gift1"));
        Assert.False(Shown("Gift3"));
        Assert.Equal(new[] { "X" + gift3.Value[ChipType.Coin], "X" + gift3.Value[ChipType.Gem] }, AwardsShown("ExchangeAwardSuccessTip"));

        Host.Tap("ExchangeAwardSuccessTip", "Invoke_CloseExPanel");
        gold = Gold;
        // With no lanterns left, the exchange shows the fail tip and leaves gold unchanged.
        Host.Tap("Gift1/ExchangeBtn");
        Assert.True(Shown("ExchangeFailTip"));
        Assert.Equal(gold, Gold);

        // After a restart, Gift3 is still hidden, so its one-time exchange is stored.
        Restart();
        ToGame();
        Open(PANEL_NAME.LANTERNSHOPPANEL, "LanternShopPanel");
        Host.Tap("SpringFestivalGiftTab");
        Assert.False(Shown("Gift3"));
    }

    static string[] AwardsShown(string tip) =>
        Host.Find(tip).GetComponentsInChildren<UILabel>().Select(l => l.text).Where(t => t.StartsWith("X")).ToArray();

    [Fact]
    public void TheMonthCardPaysOnceADayForEachDayAfterItIsBought()
    {
        ToGame();
        // The month card depends on the server date, so the test waits until `Today` is filled in.
        WaitFor(() => ServerTimeManager.Today != string.Empty);
        AndroidDevice.PayNextPurchase();
        PopPackageLogic.m_pIns.Invoke_BuyMonthPackageBtn();
        Host.Wait(0.2f);
        Assert.True(Shown("MonthPackageTodayTip"));
        int gold = Gold, gems = Gems;
        Host.Tap("MonthPackageTodayTip", "Invoke_CloseMonthPackageToday");
        Assert.Equal(gold + 30000, Gold);
        Assert.Equal(gems + 100, Gems);
        Assert.False(Shown("MonthPackageTodayTip"));

        // Counts billing calls with argument 5 so the next step can show that a repeat purchase
        // while the card is active starts no new billing.
        int billings = AndroidJavaObject.Calls.Count(c => c.EndsWith("Billing(5)"));
        PopPackageLogic.m_pIns.Invoke_BuyMonthPackageBtn();
        Host.Wait(0.2f);
        Assert.Equal(billings, AndroidJavaObject.Calls.Count(c => c.EndsWith("Billing(5)")));

        Restart();
        ToGame();
        Host.Wait(2f);
        // A restart on the same day must not pay the card a second time.
        Assert.False(Shown("MonthPackageTodayTip"));

        // Moving both the stored server date and the last payout date back a day makes the next
        // start count a new day; the tip then reports 2 days.
        string yesterday = DateTime.Parse(ServerTimeManager.Today).AddDays(-1).ToString("yyyy-MM-dd");
        LocalInfoLogic.m_pIns.SetString("ServerDate", yesterday);
        LocalInfoLogic.m_pIns.SetString("MonthPackageDate", yesterday);
        Restart();
        ToGame();
        WaitFor(() => Shown("MonthPackageTodayTip"));
        Assert.Equal("2", Host.Find("MonthPackageTodayTip").GetComponent<MonthPackageTodayTip>().text_hadGetMonthPackageDays.text);
        gold = Gold;
        Host.Tap("MonthPackageTodayTip", "Invoke_CloseMonthPackageToday");
        Assert.Equal(gold + 30000, Gold);
    }

    [Fact]
    public void APaidPackShowsWhatItGaveAndAnUnpaidOneTheFailure()
    {
        ToGame();
        AndroidDevice.PayNextPurchase();
        PayManager.m_pIns.callPluginPurchase(PayType.Item10);
        Host.Wait(0.2f);
        var tip = Host.Find("SuccessPayTip").GetComponent<SuccessPayTip>();
        Assert.Equal("X100", tip.AwardNumTxt.text);
        Assert.Equal(IconTool.GetIconName(CURRENCY_TYPE.GEM), tip.AwardIcon.spriteName);
        Host.Tap("SuccessPayTip", "Invoke_CloseSuccessBuy");
        Assert.False(Shown("SuccessPayTip"));
        // Closing the success tip clears `purchaseSuccess`, so the unpaid purchase that follows is
        // not taken as paid.
        Assert.False(PayManager.m_pIns.purchaseSuccess);

        // No `PayNextPurchase` here, so the purchase fails and the failure panel shows instead of
        // the success tip.
        PayManager.m_pIns.callPluginPurchase(PayType.Item10);
        Host.Wait(0.2f);
        Assert.False(Shown("SuccessPayTip"));
        Assert.True(Shown("FailureBuyPackage"));
        Host.Tap("FailureBuyPackage/CloseBtn");
        Assert.False(Shown("FailureBuyPackage"));
    }

    [Fact]
    public void TheOverValueTipOpensOnItsBuyButtonAndShowsTheGotMarkOncePaid()
    {
        ToGame();
        Host.Tap("InitPanel/StartBtn");
        Host.Tap("CharacterPanel/OverValueBtn");
        var tip = Host.Find("OverValuePackageTip").GetComponent<OverValuePackageTip>();
        Assert.True(tip.PackageGetBtn.activeSelf);
        Assert.False(tip.PackageGotObj.activeSelf);

        int gold = Gold, gems = Gems;
        AndroidDevice.PayNextPurchase();
        Host.Tap("OverValuePackageTip", "Invoke_BuyOverValuePackage");
        Host.Wait(0.2f);
        Assert.Equal(gold + 80000, Gold);
        Assert.Equal(gems + 250, Gems);
        Assert.False(tip.PackageGetBtn.activeSelf);
        Assert.True(tip.PackageGotObj.activeSelf);
    }

    [Fact]
    public void AGoodRedeemCodePaysAndAWrongOneOrNoServerShowsWhy()
    {
        ToGame();
        int gold = Gold, gems = Gems;
        Redeem("GIFT2024");
        WaitFor(() => Shown("RedeemGiftSuccessTip"));
        Assert.Equal(gold + 1000, Gold);
        Assert.Equal(gems + 20, Gems);
        Assert.False(Shown("RedeemGiftTip"));
        Assert.Equal(new[] { "X1000", "X20" }, AwardsShown("RedeemGiftSuccessTip"));
        Host.Tap("RedeemGiftSuccessTip", "Invoke_CloseRedeemGiftSuccess");

        // A wrong code gets the rejection panel rather than the network one, and the balance keeps
        // only the earlier +1000.
        Redeem("WRONG");
        WaitFor(() => Shown("RedeemFailedPanel"));
        Assert.False(Shown("RedeemNetFailedPanel"));
        Assert.Equal(gold + 1000, Gold);
        Host.Tap("RedeemFailedPanel/CloseBtn");

        var server = Environment.GetEnvironmentVariable("GAME_SERVER");
        // Points the game server at an address with nothing listening, so the request fails at the
        // network level; `finally` restores the old value, or removes the variable if it was null,
        // even when `WaitFor` fails.
        Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:1");
        try
        {
            Redeem("GIFT2024");
            WaitFor(() => Shown("RedeemNetFailedPanel"));
        }
        finally { Environment.SetEnvironmentVariable("GAME_SERVER", server); }
        Assert.False(Shown("RedeemFailedPanel"));
        Assert.Equal(gold + 1000, Gold);
    }

    static void Redeem(string code)
    {
        PopPackageLogic.m_pIns.Invoke_OpenRedeemPanel();
        // Each opening must start with an empty code field, which also checks that the last redeem
        // cleared it.
        Assert.Equal(string.Empty, PopPackageLogic.m_pIns.redeemGiftTipObj.CDK.value);
        PopPackageLogic.m_pIns.redeemGiftTipObj.CDK.value = code;
        Host.Tap("RedeemGiftTip", "Invoke_RedeemGift");
    }

    [Fact]
    public void TheVipPanelShowsTheTierAndSellsTheNext()
    {
        ToGame();
        UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
        Host.Tap("VipBtn");
        var vip = VipSystemPanelLogic.m_pIns;
        Assert.Equal("Icon_Gold Vip", vip.ViplevelLogoSprite.spriteName);
        Assert.Equal("仅需6元即可获得 黄金VIP", vip.BtnDec_Text.text);

        // Without an armed payment, tapping buy leaves the VIP level at 0.
        Host.Tap("VipSystemPanel/BuyBtn");
        Host.Wait(0.2f);
        Assert.Equal(0, Singleton<VipRunningData>.Instance.CurVipLevel);

        AndroidDevice.PayNextPurchase();
        Host.Tap("VipSystemPanel/BuyBtn");
        Host.Wait(0.2f);
        Assert.Equal(1, Singleton<VipRunningData>.Instance.CurVipLevel);
        Assert.True(Shown("VipUpgradeSuccessTip"));
        Host.Tap("VipSystemPanel/CloseBtn");
        // Closing the VIP panel goes back to the character panel it was opened from.
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
        Host.Tap("VipBtn");
        // At tier 1, the button text moves on to selling the next tier and the matching effect
        // object is active.
        Assert.Equal("仅需6元升级 白金VIP", vip.BtnDec_Text.text);
        Assert.True(vip.VIpEffect_Objs[1].activeSelf);
    }

    [Fact]
    public void TappingTheTitleTigerAndTomatoPlaysTheirAnimations()
    {
        ToGame();
        var anim = Host.Find("IniAnimLogic").GetComponent<IniAnimLogic>();
        Host.Tap("TigerAnim");
        Assert.Equal("InitTigerAnim", anim.TigerAnim.Playing);
        Host.Tap("TomatoesAnim");
        Assert.Equal("InitTomatoesAnim", anim.TomatoesAnim.Playing);
        // After about a second, each animation has moved on from its tap clip to the clip with the
        // "1" suffix.
        Host.Wait(1.1f);
        Assert.Equal("InitTigerAnim1", anim.TigerAnim.Playing);
        Assert.Equal("InitTomatoesAnim1", anim.TomatoesAnim.Playing);
    }
}
