/*
 * Exercises paid packages, reward videos and game-server settings against the Android bridge,
 * whose every call is recorded in AndroidJavaObject.Calls. A billing call is answered with a
 * cancel unless AndroidDevice.PayNextPurchase came first, so tests check both that nothing is
 * given unpaid and that one paid purchase delivers. Tests needing other server answers start their
 * own server with Serve, which leaves an undo in restore for Dispose to run. WaitFor lets frames
 * and real time pass until server replies arrive.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using LitJson;
using UnityEngine;
using Xunit;

public class PaymentTest : GameTest, IDisposable
{
    /// <summary>
    /// Matches a recorded call that ends with the method name and its argument list, such as
    /// Billing(17).
    /// </summary>
    static bool Called(string method) => AndroidJavaObject.Calls.Any(c => c.EndsWith("." + method));

    /// Runs frames until the condition holds, giving the game server's answers time to arrive.
    static void WaitFor(Func<bool> condition)
    {
        // Polls for at most 15 seconds of wall clock; Thread.Sleep adds real time because server
        // replies come over sockets, not with frames. The final assertion checks once more so a
        // timeout fails the test.
        for (var end = DateTime.Now.AddSeconds(15); DateTime.Now < end && !condition();)
        {
            Host.Wait(0.1f);
            Thread.Sleep(10);
        }
        Assert.True(condition());
    }

    /// Points the player at a game server of its own, started from the shipped settings as changed.
    void Serve(Action<JsonData> change)
    {
        var settings = JsonMapper.ToObject(File.ReadAllText(Path.Combine(Scenes.ProjectDir, "stubs", "GameServer", "settings.json")));
        change(settings);
        // The changed settings go to a file named from Prefs, deleted as soon as Start returns, so
        // Start must have read it by then.
        var file = Prefs + ".json";
        File.WriteAllText(file, settings.ToJson());
        var server = GameServer.GameServer.Start(file);
        File.Delete(file);
        var before = Environment.GetEnvironmentVariable("GAME_SERVER");
        Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
        // restore holds the undo for the latest Serve: it puts back the earlier GAME_SERVER value
        // and stops the server.
        restore = () => { Environment.SetEnvironmentVariable("GAME_SERVER", before); server.Dispose(); };
    }

    Action restore = () => { };

    /// <summary>
    /// Because the class lists IDisposable again, this new method is the one the interface calls;
    /// it undoes Serve before the base cleanup runs.
    /// </summary>
    public new void Dispose()
    {
        restore();
        base.Dispose();
    }

    [Fact]
    public void AnUnpaidPurchaseShowsTheFailureAndGivesNothing()
    {
        ToGame();
        int gems = Gems;
        PopPackageLogic.m_pIns.Invoke_IAPBuy_360_Gem();
        Host.Wait(0.2f);
        Assert.True(Called("Billing(17)"));
        // The device returns the cancelled result to ALBERIXManager as status, code and item
        // number, here CANCEL, -1 and 17.
        Assert.Contains("UnitySendMessage(ALBERIXManager, SMSPurchaseResult, CANCEL;-1;17)", AndroidJavaObject.Calls);
        Assert.True(PopPackageLogic.m_pIns.FailureBuyPackage.activeSelf);
        Assert.Equal(gems, Gems);
        Assert.False(PayManager.m_pIns.purchaseSuccess);
        // A user's tap reaches no delivery and no manager.
        int gold = Gold;
        Assert.Throws<ArgumentException>(() => Host.Tap("PopPackageLogic", "GetMonthPackage"));
        Assert.Throws<ArgumentException>(() => Host.Tap("PopPackageLogic", "Invoke_CloseMonthPackageToday"));
        Assert.Equal((gold, gems), (Gold, Gems));
    }

    [Fact]
    public void APaidPurchaseGivesWhatWasBought()
    {
        ToGame();
        int gems = Gems, gold = Gold;
        AndroidDevice.PayNextPurchase();
        PopPackageLogic.m_pIns.Invoke_IAPBuy_360_Gem();
        Host.Wait(0.2f);
        // Billing 17 pays 250 candy.
        Assert.Equal(gems + 250, Gems);
        Assert.True(PayManager.m_pIns.purchaseSuccess);
        AndroidDevice.PayNextPurchase();
        PopPackageLogic.m_pIns.Invoke_BuySuperPackageBtn();
        Host.Wait(0.2f);
        // The super package adds 100 candy and 18000 coins on top.
        Assert.Equal(gems + 350, Gems);
        Assert.Equal(gold + 18000, Gold);
        // PayNextPurchase covers a single purchase, so this coin pack goes unpaid and gives
        // nothing.
        PopPackageLogic.m_pIns.Invoke_IAPBuy_360_Coin();
        Host.Wait(0.2f);
        Assert.Equal(gold + 18000, Gold);
    }

    [Fact]
    public void TheAllHeroPackageUnlocksEveryHeroOnlyWhenPaid()
    {
        ToGame();
        Host.Tap("InitPanel/StartBtn");
        Host.Tap("AllHeroBtn");
        Host.Tap("AllHeroPackageTip", "Invoke_BuyAllHeroPackage");
        Host.Wait(0.2f);
        // Unpaid, the all-hero package shows the failure pop-up and unlocks nothing; paid, it
        // unlocks every hero, hides its offer and entry button, and is kept through a restart.
        Assert.True(Called("Billing(100)"));
        Assert.True(Shown("FailureBuyPackage"));
        Assert.False(GameRunningData.m_pIns.IsAllHeroUnlcok());
        Host.Tap("FailureBuyPackage/CloseBtn");

        AndroidDevice.PayNextPurchase();
        Host.Tap("AllHeroPackageTip", "Invoke_BuyAllHeroPackage");
        Host.Wait(0.2f);
        Assert.True(GameRunningData.m_pIns.IsAllHeroUnlcok());
        Assert.False(Shown("AllHeroPackageTip"));
        Host.Tap("SuccessBuyAllHeroPop/CloseBtn");
        Assert.False(Shown("AllHeroBtn"));
        Restart();
        ToGame();
        Assert.True(GameRunningData.m_pIns.IsAllHeroUnlcok());
    }

    [Fact]
    public void TheNewYearPackageGivesTheIronFaceHeroOnlyWhenPaid()
    {
        ToGame();
        Host.Tap("InitPanel/StartBtn");
        var ironFace = GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.IronFaceMan].RoleRunningInfoObj;
        Host.Tap("TimeLimitView/IconFacePackageBtn_Obj");
        Host.Tap("NewYearPackageTip", "Invoke_BuyNewYearPackage");
        Host.Wait(0.2f);
        Assert.True(Called("Billing(230)"));
        Assert.True(Shown("FailureBuyPackage"));
        Assert.Equal(HERO_STATE.UNACTIVE, ironFace.HeroState);
        Host.Tap("FailureBuyPackage/CloseBtn");

        AndroidDevice.PayNextPurchase();
        Host.Tap("NewYearPackageTip", "Invoke_BuyNewYearPackage");
        Host.Wait(0.2f);
        // Paid, the hero is ACTIVE or higher in the hero state order, and the saved IconFaceHasBuy
        // flag hides the package's entry button.
        Assert.True(ironFace.HeroState >= HERO_STATE.ACTIVE);
        Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("IconFaceHasBuy", 0));
        Assert.False(Shown("NewYearPackageTip"));
        Assert.False(Shown("TimeLimitView/IconFacePackageBtn_Obj"));
    }

    [Fact]
    public void AnOrderTheDeviceMakesUpIsDelivered()
    {
        ToGame();
        int gems = Gems;
        // A result the device sends with no billing call from the game, marked Replenish, is still
        // delivered: item 9 gives 20 candy, and the replenish flag is cleared after.
        Host.Find("ALBERIXManager").SendMessage("SMSPurchaseResult", "SUCCESS;0;9;ANDROID7;Replenish");
        Assert.Equal(gems + 20, Gems);
        Assert.False(ALBERIXManager.sharedInstance.isReplenishi);
    }

    [Fact]
    public void RewardVideosPayUpToTheDailyNumberWithACooldown()
    {
        ToGame();
        int gold = Gold, gems = Gems;
        for (int i = 1; i <= 10; i++)
        {
            ALBERIXManager.sharedInstance.DistributeIncentiveVideoAdv((int)IncentiveVideoAdvId.AdvGold1000);
            Host.Wait(0.1f);
            Assert.Equal(gold + 1000 * i, Gold);
            var cd = LocalInfoLogic.m_pIns.GetString("Gold1000_CD_EndTime", string.Empty);
            // Each Gold1000 video pays 1000 coins and, through the ninth, stores a cooldown end;
            // the tenth, the day's last, stores none.
            Assert.Equal(i < 10, cd != string.Empty);
        }
        // The label counts what is left of the day's 10.
        Assert.Equal("0 / 10", ALBERIXManager.sharedInstance.GetAdvTimeAndMax(IncentiveVideoAdvId.AdvGold1000));
        int videos = AndroidJavaObject.Calls.Count(c => c.Contains("ShowIncentiveVideoAdv"));
        // An eleventh request opens no video and pays nothing; the no-more-times notice shows
        // instead.
        ALBERIXManager.sharedInstance.DistributeIncentiveVideoAdv((int)IncentiveVideoAdvId.AdvGold1000);
        Host.Wait(0.1f);
        Assert.Equal(videos, AndroidJavaObject.Calls.Count(c => c.Contains("ShowIncentiveVideoAdv")));
        Assert.Equal(gold + 10000, Gold);
        Assert.True(InitPanelLogic.m_pIns.timesNoUI.activeSelf);

        ALBERIXManager.sharedInstance.DistributeIncentiveVideoAdv((int)IncentiveVideoAdvId.AdvGem5);
        Host.Wait(0.1f);
        Assert.Equal(gems + 5, Gems);
        // The lifetime count suits are unlocked by is 11: ten gold videos and this gem one, not
        // the refused request.
        Assert.Equal(11, ALBERIXManager.sharedInstance.AllVideoAdvSuccessTime);
    }

    [Fact]
    public void ANewServerDateResetsTheDaysVideoCounts()
    {
        LocalInfoLogic.m_pIns.SetInt("Gold1000AdvTime", 10);
        LocalInfoLogic.m_pIns.SetInt("Gem5AdvTime", 4);
        // Day % 28 + 1 never equals today's day of the month (the 28th gives 1, the 31st gives 4),
        // so the saved login day always looks like another day.
        LocalInfoLogic.m_pIns.SetInt("advloginDays", DateTime.Now.Day % 28 + 1);
        ToGame();
        WaitFor(() => ServerTime.m_pIns.DateString != string.Empty);
        // Once the server date arrives, the day change resets both counters.
        Assert.Equal(0, LocalInfoLogic.m_pIns.GetInt("Gold1000AdvTime", -1));
        Assert.Equal(0, LocalInfoLogic.m_pIns.GetInt("Gem5AdvTime", -1));

        LocalInfoLogic.m_pIns.SetInt("Gold1000AdvTime", 3);
        Restart();
        ToGame();
        WaitFor(() => ServerTime.m_pIns.DateString != string.Empty);
        // A restart on the same server day keeps the count.
        Assert.Equal(3, LocalInfoLogic.m_pIns.GetInt("Gold1000AdvTime", -1));
    }

    [Fact]
    public void AFailedServerTimeFetchRetries()
    {
        // This server only supplies the live address the game falls back to.
        Serve(s => { });
        var live = Environment.GetEnvironmentVariable("GAME_SERVER");
        // Port 0 lets the system choose a free port; each connection is accepted and closed at
        // once, so the game's first request fails.
        var refusing = new TcpListener(IPAddress.Loopback, 0);
        refusing.Start();
        int refused = 0;
        Task.Run(() =>
        {
            while (true)
            {
                // Stop makes AcceptTcpClient throw, which ends the loop.
                try { refusing.AcceptTcpClient().Close(); } catch (Exception) { return; }
                // Interlocked lets only the first refusal repoint GAME_SERVER at the live server,
                // so the retry must read the variable again to succeed.
                if (Interlocked.Increment(ref refused) == 1) Environment.SetEnvironmentVariable("GAME_SERVER", live);
            }
        });
        Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + ((IPEndPoint)refusing.LocalEndpoint).Port);
        try
        {
            ToGame();
            WaitFor(() => ServerTime.m_pIns.DateString != string.Empty);
            Assert.True(refused > 0);
            // The date must come from a successful fetch, within a minute of the local clock.
            Assert.True(DateTime.Now - DateTime.Parse(ServerTime.m_pIns.DateString) < TimeSpan.FromMinutes(1));
        }
        finally { refusing.Stop(); }
    }

    [Fact]
    public void TheChannelInfoSetsTheSwitchesAndANewerVersionShowsTheTip()
    {
        Serve(s =>
        {
            // ENABLE_SHARE of "0" turns sharing off, ENABLE_AD of 100 becomes baoliAdv, and
            // ENABLE_UPDATE with VERSION_CODE 10 makes the game show the new-version panel, found
            // either as a spawned clone or in the scene.
            s["manager_channel_name"]["ENABLE_SHARE"] = "0";
            s["manager_channel_name"]["ENABLE_AD"] = 100;
            s["manager_channel_name"]["ENABLE_UPDATE"] = "1";
            s["manager_channel_name"]["VERSION_CODE"] = 10;
        });
        ToGame();
        WaitFor(() => ServerControl.m_pIns.m_ServerInfo != null);
        Assert.False(GameUIController.m_pIns.enableShare);
        Assert.Equal(100, GameUIController.baoliAdv);
        Assert.NotNull(Host.Find("HaveNewVersionPanel(Clone)") ?? Host.Find("HaveNewVersionPanel"));

        // On another pay channel the same info still shows the guest login.
        UILogic.m_pIns.YKLoginBtn.SetActive(false);
        ALBERIXManager.sharedInstance.payChannel = PAY_CHANNEL.PC_APPLE;
        ALBERIXManager.sharedInstance.payInfo = new PayApple();
        // Cleared so the wait below only ends once the resent settings have been parsed.
        ServerControl.m_pIns.m_ServerInfo = null;
        Host.Find("ServerControl").SendMessage("CallBackJava", AndroidDevice.ServerSettings);
        WaitFor(() => ServerControl.m_pIns.m_ServerInfo != null);
        Assert.True(UILogic.m_pIns.YKLoginBtn.activeSelf);
    }

    [Fact]
    public void TheActivityInfoSetsRatesAndSuperRoleDaysAndTheViewHearsStartAndFinish()
    {
        // A time offset from now, in the form the activity settings carry.
        string Time(double seconds) => DateTime.Now.AddSeconds(seconds).ToString("yyyy-MM-dd HH:mm:ss");
        Serve(s =>
        {
            s["get_activity_info"]["Weekly"] = JsonMapper.ToObject("[]");
            // Two back-to-back flash awards: one begun a minute ago, ending in 8 seconds, with
            // coins ×3 and gems ×2, then one to 10 seconds with coins ×5; the SuperRole window
            // spans a day either side of now.
            s["get_activity_info"]["FlashAward"] = JsonMapper.ToObject($"[{{\"START_TIME\":\"{Time(-60)}\",\"FINISH_TIME\":\"{Time(8)}\",\"ACTIVITY_CONTENT\":\"COIN:3;GEM:2\"}},"
                + $"{{\"START_TIME\":\"{Time(8)}\",\"FINISH_TIME\":\"{Time(10)}\",\"ACTIVITY_CONTENT\":\"COIN:5\"}}]");
            s["get_activity_info"]["SuperRole"] = JsonMapper.ToObject($"[{{\"START_DATE\":\"{Time(-86400)}\",\"FINISH_DATE\":\"{Time(86400)}\"}}]");
        });
        ToGame();
        WaitFor(() => GameRunningData.m_pIns.m_bIsActivityAwared);
        Assert.Equal(3f, ActivityLogic.m_pIns.CoinRate);
        Assert.Equal(2f, ActivityLogic.m_pIns.GemRate);
        Assert.True(ActivityLogic.m_pIns.IsSuperRoleActive());
        // The next activity names only coins, so gems go back to 1.
        WaitFor(() => ActivityLogic.m_pIns.CoinRate == 5f);
        Assert.Equal(1f, ActivityLogic.m_pIns.GemRate);
        // After the last window ends, well within WaitFor's 15 seconds, the award flag clears and
        // coins go back to 1.
        WaitFor(() => !GameRunningData.m_pIns.m_bIsActivityAwared && ActivityLogic.m_pIns.CoinRate == 1f);
    }

    [Fact]
    public void InterstitialsShowByTheirChance()
    {
        ToGame();
        // With chance 0 the interstitial never shows; with 100 it always does.
        ADStrategy.m_pIns.Invoke_ShowChaping(0, 5);
        Assert.False(Called("ShowChaPing(5)"));
        ADStrategy.m_pIns.Invoke_ShowChaping(100, 5);
        Assert.True(Called("ShowChaPing(5)"));
    }

    [Fact]
    public void TheShareButtonsReachTheDevice()
    {
        ToGame();
        GameUIController.m_pIns._invoke_ShareWEIXIN();
        GameUIController.m_pIns._invoke_ShareSINA();
        Assert.True(Called("ShareWeixin()"));
        Assert.True(Called("ShareSina()"));
    }

    [Fact]
    public void TheIosBridgeForwardsToItsRegisteredObject()
    {
        ToGame();
        int gems = Gems;
        // The callback is registered first so the bridge has somewhere to forward to; the cancel
        // for item 9 then shows the failure pop-up and gives no candy.
        PGIOSManager.Ins.RegistCallback(ALBERIXManager.sharedInstance, "SMSPurchaseResult");
        PayManager.m_pIns.callPluginPurchase(PayType.Item9);
        PGIOSManager.Ins.OnXcodeWeb2Unity("CANCEL;-1;9");
        Assert.True(PopPackageLogic.m_pIns.FailureBuyPackage.activeSelf);
        Host.Wait(0.2f);
        Assert.Equal(gems, Gems);
    }
}
