/*
 * Loads Cover as a first launch: the logo is mid-fade at 0.7 s, its panel is gone by 2.2 s, and a
 * mouse press replaces the cover with the scene holding the start button.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoverTests
{
    [Fact]
    public void LogoFadesOnFirstLoadAndATapLoadsTheGame()
    {
        Cover.isVery1st = true;
        Play.Load("Cover");
        Image logo = Play.Find<Image>("companyLogo");
        Play.Step(0.7f);
        Assert.InRange(logo.color.r, 0.05f, 0.99f);
        Play.Step(1.5f);
        Assert.Null(GameObject.Find("panel_logo"));

        EngineHost.PressMouseButton(0);
        Play.Step(2 * Play.Frame);
        Assert.NotNull(GameObject.Find("startButton"));
        Assert.Null(GameObject.Find("Cover"));
    }
}
