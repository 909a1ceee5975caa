/*
 * Covers the online parts of start-up and play: the config and market fetch, its three-day reuse
 * and ad-version rule, the two interstitial paths, market links, and Facebook and analytics
 * logging. StartWithService starts GameService on a free loopback port and points http_proxy at it
 * so the game's WWW reaches it. It then starts Home, runs 0.1 s for the fetch, and stops the
 * listener. Outcomes are read from PlayerPrefs keys and from the lines printed to the captured
 * console.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
    /// <summary>Starts play's Home with the game's WWW pointed at the game-service stand-in on a loopback port.</summary>
    void StartWithService()
    {
        // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
        TcpListener service = GameService.Start(0);
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)service.LocalEndpoint).Port);
        Host.Start();
        Do("wait 0.1");
        service.Stop();
    }

    [Fact]
    public void FirstStartFetchesTheConfigAndMarketDataThenSetsUpTheAds()
    {
        StartWithService();
        // With no DateTimeAffer saved, the first start fetches, stores the served values and uses
        // the served banner id.
        Assert.Equal("served-admob-banner", PlayerPrefs.GetString("admob_banner"));
        Assert.Equal("2", PlayerPrefs.GetString("ads_MaxVersion"));
        Assert.Equal("com.example.othergame", PlayerPrefs.GetString("market_package"));
        Assert.Equal("market://search?q=arcade", PlayerPrefs.GetString("note4"));
        Assert.Contains("ad: banner served-admob-banner", Out.ToString());
        Assert.Contains("notification: registered with notify-api-key token notify-token", Out.ToString());
    }

    [Fact]
    public void AStartWithinThreeDaysReusesTheStoredData()
    {
        // A fetch dated two days back is within three days, so nothing is requested: there is no
        // download error, no app_version is stored, and the stored banner is used.
        PlayerPrefs.SetString("DateTimeAffer", DateTime.Now.AddDays(-2).ToString());
        PlayerPrefs.SetString("admob_banner", "kept-banner");
        StartWithService();
        Assert.DoesNotContain("Error downloading", Out.ToString());
        Assert.False(PlayerPrefs.HasKey("app_version"));
        Assert.Contains("ad: banner kept-banner", Out.ToString());
    }

    [Fact]
    public void LaterFetchesReplaceTheAdIdsOnlyForAHigherAdsVersion()
    {
        // A fetch dated four days back forces a new fetch and stores app_version. The ad ids stay
        // because the saved ads version 5 is above the served 2.
        PlayerPrefs.SetString("DateTimeAffer", DateTime.Now.AddDays(-4).ToString());
        PlayerPrefs.SetString("ads_MaxVersion", "5");
        PlayerPrefs.SetString("admob_banner", "kept-banner");
        StartWithService();
        Assert.Equal("1.0", PlayerPrefs.GetString("app_version"));
        Assert.Equal("kept-banner", PlayerPrefs.GetString("admob_banner"));
        Assert.Contains("ad: banner kept-banner", Out.ToString());
    }

    [Fact]
    public void PauseRequestsThenShowsTheAdMobInterstitial()
    {
        Level(1);
        // The first pause only loads the interstitial, and the second pause shows it.
        Do("click btnPause");
        Assert.Contains("ad: interstitial YOUR_ADMOB_INTERSTITIAL_ID loaded", Out.ToString());
        Assert.DoesNotContain("shown", Out.ToString());
        Do("click btnPause_Resume", "click btnPause");
        Assert.Contains("ad: interstitial YOUR_ADMOB_INTERSTITIAL_ID shown", Out.ToString());
    }

    [Fact]
    public void AdsTypeTwoAddsChartboostAndUsesItForInterstitials()
    {
        // A fetch date of now skips the request, so the stored ads_type 2 applies: QcChartBoots is
        // added to API and no banner is shown.
        PlayerPrefs.SetString("DateTimeAffer", DateTime.Now.ToString());
        PlayerPrefs.SetString("ads_type", "2");
        PlayerPrefs.SetString("chartboost_app_id", "cb-app");
        Level(1);
        Assert.NotNull(GameObject.Find("API").GetComponent<QcChartBoots>());
        Do("click btnPause");
        Assert.Contains("ad: chartboost interstitial cb-app shown", Out.ToString());
        Assert.DoesNotContain("ad: banner", Out.ToString());
    }

    [Fact]
    public void MarketLinksOpenTheStoredLinksOnlyWhenSearchIsOn()
    {
        PlayerPrefs.SetString("market_package", "com.example.other");
        for (int i = 1; i <= 4; i++) PlayerPrefs.SetString("note" + i, "market://search?q=n" + i);
        // With market_is_search unset, neither call opens a URL.
        API.MarketLinkStore();
        API.MarketSearchStore();
        Assert.DoesNotContain("open URL", Out.ToString());
        PlayerPrefs.SetString("market_is_search", "1");
        API.MarketLinkStore();
        API.MarketSearchStore();
        Assert.Contains("open URL: market://details?id=com.example.other", Out.ToString());
        Assert.Matches("open URL: market://search\\?q=n[1-4]", Out.ToString());
    }

    [Fact]
    public void FacebookInitialisesOnceAndEachSceneIsLogged()
    {
        Host.Start();
        Assert.True(FB.IsInitialized);
        // The counts taken right after Host.Start serve as the baseline.
        int inits = Regex.Matches(Out.ToString(), "facebook: init").Count;
        int activations = Regex.Matches(Out.ToString(), "facebook: activate app").Count;
        Do("click BtnPlay", "wait 1", "click Level1", "click BtnGo", "wait 1", "click btnPause", "click btnPause_Home", "wait 1");
        Assert.Equal("Home", Engine.Scene);
        // Returning to Home does not initialise Facebook again, but it does activate the app once
        // more.
        Assert.Equal(inits, Regex.Matches(Out.ToString(), "facebook: init").Count);
        Assert.Equal(activations + 1, Regex.Matches(Out.ToString(), "facebook: activate app").Count);
        Assert.Matches("(?s)GA: screen Home.*GA: screen SelectLevel.*GA: screen GamePlay.*GA: screen Home", Out.ToString());
    }
}
