/*
 * Checks the splash by reading the engine's first drawn entry at set times: the first logo, then
 * the second with the loading bar, then the game scene without the logo object.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SplashTest : GameTest
{
    [Fact]
    public void ShowsEachLogoThenLoadsTheGameScene()
    {
        Host.Wait(1f);
        Assert.StartsWith("Logo1 ", Engine.Drawn.First());
        Host.Wait(1.1f);
        Assert.StartsWith("Logo2 ", Engine.Drawn.First());
        Assert.Contains(Engine.Drawn, d => d.StartsWith("SliderTex "));
        Host.Wait(1f);
        Assert.Equal("game", Engine.CurrentScene);
        Assert.Null(Host.Find("LogoGUI"));
    }

    [Fact]
    public void TheLoadingBarFitsTheScreen()
    {
        Screen.width = 960;
        Screen.height = 540;
        try
        {
            Restart();
            Host.Wait(2.1f);
            // At 960×540 the loading bar's texture is drawn at 48×48; the finally block restores
            // 1280×720 for later tests.
            Assert.Contains(Engine.Drawn, d => d.StartsWith("SliderTex ") && d.EndsWith(", 48x48)"));
        }
        finally { (Screen.width, Screen.height) = (1280, 720); }
    }
}
