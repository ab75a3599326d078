/*
 * Checks the ad components against the engine host. An initializer runs once however many copies
 * exist, and a button stays non-interactable and silent until ads are initialized. Each test
 * starts from a reset host with ads marked uninitialized, because both are static state shared
 * between tests.
 */
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class AdsTests
{
    public AdsTests()
    {
        EngineHost.Reset();
        Advertisement.isInitialized = false;
    }

    [Fact]
    public void UnityAdsInitializerInitialisesOnce()
    {
        Play.Make<UnityAdsInitializer>("ads");
        Play.Make<UnityAdsInitializer>("ads again");
        string log = Play.Log(() => Play.Step());
        Assert.Single(Regex.Matches(log, "ads initialized"));
        Assert.True(Advertisement.isInitialized);
    }

    [Fact]
    public void UnityAdsButtonShowsTheAdOnlyWhenReady()
    {
        Button button = Play.Make<Button>("watchAd");
        var ad = button.gameObject.AddComponent<UnityAdsButton>();
        // placementId is private, so reflection sets it; it is the name the successful tap later
        // logs.
        typeof(UnityAdsButton).GetField("placementId", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ad, "rewardedVideo");
        Play.Step();
        Assert.False(button.interactable);
        Assert.Equal("", Play.Log(() => Play.Tap("watchAd")));

        Advertisement.Initialize("game", true);
        Play.Step();
        Assert.True(button.interactable);
        Assert.Equal("ad shown: rewardedVideo", Play.Log(() => Play.Tap("watchAd")).Trim());
    }
}
