// Starts the player as the example does, with its own saved prefs, for each test.
global using PANEL_NAME = UIEnum.PANEL_NAME;
global using StudyItemType = StudyItemContainerShell.ItemStructs.StudyItemType;
global using HeroType = GameLogicNew.RoleLogicNew.HeroType;
global using ItemType = GameLogicNew.ItemLogic.ItemType;
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected GameTest() { Host.Start(Prefs); }

    /// A restart of the player that keeps the saved prefs.
    protected void Restart() => Host.Start(Prefs);

    /// Runs the splash scene until the game scene is loaded.
    protected void ToGame() { Host.Wait(3f); Assert.Equal("game", Engine.CurrentScene); }

    protected static int Gold => GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue;
    protected static int Gems => GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
    /// The text of the active label of that name.
    protected static string Text(string name) => Host.Find(name).GetComponent<UILabel>().text;
    protected static bool Shown(string name) => Host.Find(name) != null;
    /// Where the running hero is.
    protected static Vector3 Hero => RoleControl.m_pIns.transform.position;

    public void Dispose() { Engine.Reset(); File.Delete(Prefs); }
}
