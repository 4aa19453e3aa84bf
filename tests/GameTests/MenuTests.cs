// Gift, leaderboard, invite, exit dialog, offline buttons, god mode, game-over extras.
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test drives the game through the harness's clicks, keys and frame steps, then checks what
/// is shown, what is printed to the log, which native dialog is open or which URLs were opened.
/// </summary>
public class MenuTests : PersonHarness
{
    [Fact]
    public void ReadyGiftAddsDiamondsAndRestartsTheCountdown()
    {
        PlayToGameOver();
        Assert.True(Shown("GiftReady"));
        Click("GiftButton");
        Run(1);
        // 20-40 % of the next skin's price (Borscht, 25).
        Assert.InRange(Number("DiamondScore"), 5, 10);
        Assert.False(Shown("GiftReady"));
        // The timer may have ticked for up to ten seconds since the gift was claimed, so both the
        // full six hours and 05:59:5x are accepted.
        Assert.Matches("^(06:00:00|05:59:5[0-9])$", Text("GiftTimer"));
        Assert.Equal("Free Gift", NativeDialog.Current);
    }

    [Fact]
    public void GiftNotReadyAddsNothingAndItsCountdownOutlivesARestart()
    {
        PlayToGameOver();
        Click("GiftButton");
        Run(1);
        // The first click claims the ready gift and opens its dialog. Answering it clears the
        // dialog, so the second click can be checked for opening none and adding no diamonds.
        NativeDialog.Answer(0);
        int diamonds = Number("DiamondScore");
        Click("GiftButton");
        Run(1);
        Assert.Equal(diamonds, Number("DiamondScore"));
        Assert.Null(NativeDialog.Current);
        // After a restart the poster is dismissed before playing. The countdown must still be
        // running from the earlier claim rather than be back to ready.
        Restart();
        Click("PosterCancle");
        PlayToGameOver();
        Assert.False(Shown("GiftReady"));
        Assert.Matches("^(06:00:00|05:59:5[0-9])$", Text("GiftTimer"));
    }

    [Fact]
    public void LeaderboardButtonSignsInAndShowsTheBoard()
    {
        // Printed captures what is logged during the click. The board call in the log and the
        // authenticated local user together show that both the sign-in and the board happened.
        string printed = Printed(() => Click("LeaderboardButton"));
        Assert.Contains("ShowLeaderboardUI", printed);
        Assert.True(Social.localUser.authenticated);
    }

    [Fact]
    public void InviteSharesTheTextWithTheGamesName()
    {
        PlayToGameOver();
        string printed = Printed(() => Click("ShareButton"));
        Assert.Contains("Share android.intent.action.SEND text/plain: Planktons by Nimbus Studio\nhttp://invite.example/game", printed);
    }

    [Fact]
    public void EscapeAsksToExitNoClosesItYesQuits()
    {
        string printed = Printed(() =>
        {
            Device.Key(KeyCode.Escape);
            Engine.Frame();
            Device.Key(KeyCode.Escape);
            Engine.Frame();
        });
        Assert.Equal("Exit", NativeDialog.Current);
        // Once: a second escape while it is open does not stack another.
        Assert.Equal(2, printed.Split("Dialog: Exit").Length);
        // Answer 0 is No: half a second later the game still runs, and a new escape can open the
        // dialog again. Answer 1 is Yes and quits at once.
        NativeDialog.Answer(0);
        Run(0.5f);
        Assert.False(Engine.HasQuit);
        Device.Key(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal("Exit", NativeDialog.Current);
        NativeDialog.Answer(1);
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void OfflineEveryOnlineButtonShowsTheNoConnectivityDialogInstead()
    {
        // Both products are marked paid, so a click that did reach billing would change the Remove
        // Ads sprite or hide Unlock All; the checks after the loop rule that out.
        foreach (string sku in new[] { "pldisableads", "plunlockall" })
            GoogleIABDevice.MarkPaid(sku);
        Online(false);
        foreach (string button in new[] { "RemoveAdsButton", "UnlockAllButton", "RestorePurchasesButton", "LeaderboardButton" })
        {
            string printed = Printed(() => Click(button));
            Assert.Equal("No Internet Connection", NativeDialog.Current);
            Assert.DoesNotContain("Billing", printed);
            Assert.DoesNotContain("ShowLeaderboardUI", printed);
            NativeDialog.Answer(0);
        }
        Assert.Equal("RemoveAdsButton", Sprite("RemoveAdsButton"));
        Assert.True(Shown("UnlockAllButton"));
        // Starting the game while offline shows the same dialog with no click at all.
        Restart(() => Online(false));
        Assert.Equal("No Internet Connection", NativeDialog.Current);
    }

    [Fact]
    public void GodModeSwapsTheButtonImageAndThePlanktonSurvivesJellies()
    {
        Click("GodModeButton");
        Assert.Equal("GodModeOn", Sprite("GodModeButton"));
        Play();
        bool hit = false;
        // For sixty frames the player is moved onto the first enemy. The Electric sprite being
        // enabled on any frame counts as a hit, and hit is OR-ed, so a single frame is enough to
        // fail.
        for (int i = 0; i < 60; i++)
        {
            if (Tagged("Enemy").Length > 0)
                MoveTo(Tagged("Enemy")[0].transform.position);
            Engine.Frame();
            hit |= Find("Electric").GetComponent<SpriteRenderer>().enabled;
        }
        Assert.False(hit);
        Assert.True(Shown("GameScore"));
        Click("GodModeButton");
        Assert.Equal("GodModeOff", Sprite("GodModeButton"));
    }

    [Fact]
    public void MoreGamesOpensTheFirstGameNotInstalled()
    {
        // With the first promoted game installed, both the button image and the opened link must
        // skip to the next game in the list.
        Restart(() => ProductExistsPlug.Install("com.example.jellyjump"));
        Click("PosterCancle");
        PlayToGameOver();
        Assert.Equal("OrbRush_v", Sprite("MoreGamesButton"));
        Click("MoreGamesButton");
        Assert.Contains("https://play.google.com/store/apps/details?id=com.example.orbrush", Device.OpenedUrls);
    }

    [Fact]
    public void RateUsAsksAtTheThirdGameOverAndRateOpensTheStore()
    {
        PlayToGameOver();
        PlayToGameOver();
        // No rating dialog appears after two game overs. The third one asks, and answer 1 opens
        // this game's own store page.
        Assert.Null(NativeDialog.Current);
        PlayToGameOver();
        Assert.Equal("Rate Us", NativeDialog.Current);
        NativeDialog.Answer(1);
        Assert.Contains("https://play.google.com/store/apps/details?id=com.example.planktons", Device.OpenedUrls);
    }
}
