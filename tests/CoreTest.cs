/*
 * Checks what the save keeps and refuses. Gold, lanterns and the equipped hero survive a restart,
 * and gold can't be overspent. Preferences are stored encoded, and VIP free counts refill when the
 * saved server date lags a day. A double-coin booster counts down to zero, and the build config is
 * read. Restart followed by ToGame reloads everything from the save.
 */
using System;
using UnityEngine;
using Xunit;

public class CoreTest : GameTest
{
    [Fact]
    public void ProgressSurvivesARestart()
    {
        ToGame();
        var data = GameRunningData.m_pIns;
        data.UpdateGold(15000);
        data.CollectionManager.GetItem(StudyItemType.LANTERN, 3);
        data.UnlockHero(HeroType.BHFather);
        Restart();
        ToGame();
        data = GameRunningData.m_pIns;
        // 5000 is the 15000 granted less the 10000 that unlocking BHFather takes (PanelsTest
        // refuses it at 9999 and leaves 0 from 10000), so this relies on a save that starts with
        // no gold.
        Assert.Equal(5000, (int)data.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
        Assert.Equal(3, (int)data.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount);
        Assert.Equal(HeroType.BHFather, data.CurHeroType);
        // Unlocking equips the new hero and sends the previously equipped BHSon back to ACTIVE,
        // and both states must come back from the save.
        Assert.Equal(HERO_STATE.EQUIP, data.LoadedHeroInfoMap[HeroType.BHFather].RoleRunningInfoObj.HeroState);
        Assert.Equal(HERO_STATE.ACTIVE, data.LoadedHeroInfoMap[HeroType.BHSon].RoleRunningInfoObj.HeroState);
    }

    [Fact]
    public void SpendingMoreThanHeldIsRefused()
    {
        ToGame();
        var data = GameRunningData.m_pIns;
        data.UpdateGold(100);
        Assert.False(data.CurrencyInfoMap.IsCurrencyEnough(new CurrencyTypeValuePair(CURRENCY_TYPE.GOLD, 101)));
        data.UnlockHero(HeroType.BHMother);
        Assert.Equal(100, (int)data.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
        Assert.Equal(HERO_STATE.UNACTIVE, data.LoadedHeroInfoMap[HeroType.BHMother].RoleRunningInfoObj.HeroState);
        // Exactly the amount held counts as enough; only one more is refused.
        Assert.True(data.CurrencyInfoMap.IsCurrencyEnough(new CurrencyTypeValuePair(CURRENCY_TYPE.GOLD, 100)));
    }

    [Fact]
    public void SavedPrefsAreEncodedAndReadBack()
    {
        PGPlayerPrefs.SetString("Name", "大头 1");
        PGPlayerPrefs.SetInt("Count", 42);
        // Neither key nor value is stored as given: the plain key is absent and the int under the
        // encoded key is not 42, yet the wrapper reads both back and returns the default for a key
        // never set.
        Assert.False(PlayerPrefs.HasKey("Name"));
        Assert.NotEqual(42, PlayerPrefs.GetInt("Count".Base64Encry()));
        Assert.Equal("大头 1", PGPlayerPrefs.GetString("Name", ""));
        Assert.Equal(42, PGPlayerPrefs.GetInt("Count", 0));
        Assert.Equal(7, PGPlayerPrefs.GetInt("Missing", 7));
    }

    [Fact]
    public void VipFreeCountsRunDownAndRefillOnANewServerDate()
    {
        ToGame();
        var vip = Singleton<VipRunningData>.Instance;
        vip.UpdateVipLevel();
        Assert.True(vip.CanRevive());
        vip.FreeRevive();
        Assert.False(vip.CanRevive());
        Assert.True(vip.CanEnterPKRoomFree(2));
        Assert.False(vip.CanEnterPKRoomFree(2));
        // Taken before the date is moved back, so the award counted below is the one given on the
        // restart.
        int gems = Gems;
        LocalInfoLogic.m_pIns.SetString("ServerDate", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
        Restart();
        ToGame();
        vip = Singleton<VipRunningData>.Instance;
        Assert.Equal(1, vip.FreeReviveCount);
        Assert.Equal(1, vip.GetcurRoomCount(2));

        // The day's award (50 gems and the tier's own) is given again the next day.
        int award = Gems - gems;
        Assert.True(award >= 50 && Shown("VipDailyGetAwardTip"));
        LocalInfoLogic.m_pIns.SetString("ServerDate", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
        // A resume message to the ServerTime object makes the game check the date again without a
        // restart, so a second day's award lands on top of the first.
        Host.Find("ServerTime").SendMessage("OnApplicationPause", false);
        Host.Wait(1f);
        Assert.Equal(gems + 2 * award, Gems);
    }

    [Fact]
    public void BoostersCountUpAndDown()
    {
        ToGame();
        var prop = new PropDoubleCoin();
        Assert.True(prop.GetProp(2));
        Assert.True(prop.UseProp());
        // The stored count follows the booster: two held, one used, one left; the third use fails
        // at zero.
        Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("DOUBLE_COIN", 0));
        Assert.True(prop.UseProp());
        Assert.False(prop.UseProp());
        Assert.Equal(0, prop.m_PropNum);
    }

    [Fact]
    public void TheBuildConfigIsRead()
    {
        Assert.Equal("_1.6", Singleton<ProjectConfigInfoControl>.Instance.CollectVersion);
        Assert.False(Singleton<ProjectConfigInfoControl>.Instance.EnableSSL);
    }
}
