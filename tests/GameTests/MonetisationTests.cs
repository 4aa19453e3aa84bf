// Remove Ads, Unlock All, restore, interstitials, the banner, the rewarded video.
using Prime31;
using QUADETRA.QUADETRAExtendedPlayerPrefs;
using UnityEngine;
using Xunit;

/// <summary>
/// Purchases succeed only for products marked paid with GoogleIABDevice.MarkPaid, so the same
/// clicks test both the paid and the unpaid outcome.
/// </summary>
public class MonetisationTests : PersonHarness
{
    [Fact]
    public void RemoveAdsTurnsAdsOffUnlocksItsSkinThenOpensTheStorePage()
    {
        GoogleIABDevice.MarkPaid("pldisableads");
        Click("RemoveAdsButton");
        // Once ads are removed, the same button becomes a more-games link. It keeps that sprite
        // after a restart and opens the developer's store page.
        Assert.Equal("MoreGames", Sprite("RemoveAdsButton"));
        Restart();
        // The count reads 2/26 rather than the starting 1/26 because this purchase also unlocks
        // one skin.
        Assert.Equal("2/26", Text("PlanktonsCount"));
        Assert.Equal("MoreGames", Sprite("RemoveAdsButton"));
        Click("RemoveAdsButton");
        Assert.Contains(Device.OpenedUrls, url => url.Contains("store/apps/dev"));
        PlayToGameOver();
        Assert.Null(AdScreen.Banner);
    }

    [Fact]
    public void UnpaidRemoveAdsLeavesEverythingAsItWas()
    {
        Click("RemoveAdsButton");
        // No wait overlay is left on screen after an unpaid purchase.
        Assert.False(Shown("PleaseWait"));
        Restart();
        Assert.Equal("RemoveAdsButton", Sprite("RemoveAdsButton"));
        Assert.Equal("1/26", Text("PlanktonsCount"));
    }

    [Fact]
    public void UnlockAllUnlocksGameAndPurchaseSkinsAndHidesItsOffer()
    {
        GoogleIABDevice.MarkPaid("plunlockall");
        Click("UnlockAllButton");
        // 17/26 counts the skins Unlock All opens. The Remove Ads sprite changes too, so this
        // purchase also removes the ads.
        Assert.Equal("17/26", Text("PlanktonsCount"));
        Assert.False(Shown("UnlockAllButton"));
        Assert.Equal("MoreGames", Sprite("RemoveAdsButton"));
        Restart();
        Assert.False(Shown("UnlockAllButton"));
        Assert.Equal("17/26", Text("PlanktonsCount"));
    }

    [Fact]
    public void RestoreReappliesOwnedProductsAndCreditsAGemPackOnce()
    {
        // Owns marks the products as owned before the game starts, so restore runs during
        // start-up. The later manual restore must not credit the gem pack a second time, and both
        // the skin and the 100 diamonds must persist across a restart.
        Restart(() => Owns("plrodrigo", "pl_gems100"));
        Click("PosterCancle");
        Run(1);
        Assert.Equal("100", Text("DiamondScore"));
        Click("RestorePurchasesButton");
        Run(1);
        Assert.Equal("100", Text("DiamondScore"));
        Restart();
        Assert.Equal("2/26", Text("PlanktonsCount"));
        Assert.Equal("100", Text("DiamondScore"));
    }

    [Fact]
    public void RestoreOfUnlockAllAtStartUnlocksEverything()
    {
        Restart(() => Owns("plunlockall"));
        Run(1);
        Assert.Equal("17/26", Text("PlanktonsCount"));
        Assert.False(Shown("UnlockAllButton"));
    }

    [Fact]
    public void ResumingTheFourthTimeShowsTheTopRankedInterstitialUntilClosed()
    {
        // Three resumes show no ad; the fourth shows the interstitial.
        for (int i = 0; i < 3; i++)
            Background();
        Assert.Null(AdScreen.Showing);
        Background();
        Assert.Equal("InMobi interstitial", AdScreen.Showing);
        // While the ad is up, clicks do not reach the menu. Device.Click reports false until the
        // ad is closed and a frame has run.
        Assert.False(Device.Click("PlayButton"));
        AdScreen.Close();
        Engine.Frame();
        Assert.True(Device.Click("PlayButton"));
    }

    [Fact]
    public void InterstitialComesFromTheProviderTheTableRanksFirstAndPausesTheGame()
    {
        // Ranks are read in order, however high they go.
        Assert.Equal(0, LoadCsvToDB.ParseAndInsert("Provider,Priority\nInMobi,7\nLeadbolt,6\nMoPub,8\nAdMob,9\nCrossPromotion,10", "InterstitialPriority"));
        Restart();
        Click("PosterCancle");
        for (int i = 0; i < 4; i++)
            Background();
        // Leadbolt has the lowest value, 6, so lower numbers rank first. With the default table,
        // InMobi shows instead. The game is paused with timeScale 0 while the ad is up and runs at
        // 1 again once it closes.
        Assert.Equal("Leadbolt inapp", AdScreen.Showing);
        Assert.Equal(0, Time.timeScale);
        AdScreen.Close();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void NoInterstitialRightAfterLeavingForAnActionOrWhenAdsAreOff()
    {
        for (int i = 0; i < 3; i++)
            Background();
        // Clicking the leaderboard counts as leaving for an action, so the fourth resume that
        // follows shows nothing. After Remove Ads is bought, five more resumes still show nothing.
        Click("LeaderboardButton");
        Background();
        Assert.Null(AdScreen.Showing);
        GoogleIABDevice.MarkPaid("pldisableads");
        Run(0.5f);
        Click("RemoveAdsButton");
        for (int i = 0; i < 5; i++)
            Background();
        Assert.Null(AdScreen.Showing);
    }

    [Fact]
    public void FourthGameStartShowsAnInterstitial()
    {
        for (int i = 0; i < 3; i++)
            PlayToGameOver();
        Assert.Null(AdScreen.Showing);
        Click("PlayButton");
        // The ad may arrive a little after the click, so it is waited for with a limit of 3.
        Assert.True(Until(() => AdScreen.Showing != null, 3));
        Assert.Equal("InMobi interstitial", AdScreen.Showing);
    }

    [Fact]
    public void CrossPromotionPosterShowsTheFirstGameNotInstalledAndItsOkOpensTheLink()
    {
        Restart(() => ProductExistsPlug.Install("com.example.jellyjump"));
        // The start-up poster skips the installed first game, just as the More Games button does,
        // and keeps the game paused until the poster is cancelled.
        Assert.Equal("OrbRush_v", Sprite("Poster"));
        Assert.Equal(0, Time.timeScale);
        Click("PosterOk");
        Assert.Contains("https://play.google.com/store/apps/details?id=com.example.orbrush", Device.OpenedUrls);
        Click("PosterCancle");
        Assert.False(Shown("Poster"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Device.Click("PlayButton"));
    }

    [Fact]
    public void BannerShowsOnGameOverAndHidesWhenAGameStarts()
    {
        Assert.Null(AdScreen.Banner);
        PlayToGameOver();
        Assert.NotNull(AdScreen.Banner);
        Play();
        Assert.Null(AdScreen.Banner);
    }

    [Fact]
    public void WatchedRewardedVideoAddsFiveDiamondsAndOneClosedEarlyNone()
    {
        // After three game overs the video is offered. Close() counts as watched and credits five
        // diamonds; Close(false) counts as closed early and credits nothing, so the total stays at
        // 5.
        for (int i = 0; i < 3; i++)
            PlayToGameOver();
        Click("RewardedVideoButton");
        Assert.Equal("Supersonic rewarded video", AdScreen.Showing);
        AdScreen.Close();
        Run(1);
        Assert.Equal("5", Text("DiamondScore"));
        for (int i = 0; i < 3; i++)
            PlayToGameOver();
        Click("RewardedVideoButton");
        AdScreen.Close(false);
        Run(1);
        Assert.Equal("5", Text("DiamondScore"));
    }

    [Fact]
    public void OwningKingPlanktonMakesVideosGiveFifteenEvenWithPP8()
    {
        // PP8 and King Plankton are both set before start. The button shows the fifteen-diamond
        // image and a watched video credits 15, so owning King Plankton decides the reward even
        // with PP8 set.
        Restart(() =>
        {
            ExtendedPlayerPrefs.SetInt("PP8", 1);
            ExtendedPlayerPrefs.SetInt("King Plankton", 1);
        });
        Click("PosterCancle");
        for (int i = 0; i < 3; i++)
            PlayToGameOver();
        Assert.Equal("Video15", Sprite("RewardedVideoButton"));
        Click("RewardedVideoButton");
        AdScreen.Close();
        Run(1);
        Assert.Equal("15", Text("DiamondScore"));
    }
}
