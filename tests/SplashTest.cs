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
}
