/*
 * Tests the skin store from the menu. Browse clicks an arrow until the wanted title is shown, and
 * Buy presses the play button, which shows Buy on a locked skin. Each test then checks diamonds,
 * the unlocked count and the saved prefs. Diamond skins, orb-goal skins, paid skins and gem packs
 * each take their own path to unlocking.
 */
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests : PersonHarness
{
    /// <summary>
    /// Each click is followed by a 0.4 s wait, and the loop stops after 30 clicks. The final assert
    /// makes a skin that was never reached fail right here.
    /// </summary>
    static void Browse(string title, string arrow = "RightArrow")
    {
        for (int i = 0; i < 30 && Text("SkinTitleText") != title; i++)
        {
            Click(arrow);
            Run(0.4f);
        }
        Assert.Equal(title, Text("SkinTitleText"));
    }

    static void Buy()
    {
        Click("PlayButton");
        Run(1);
    }

    static int Diamonds => Number("DiamondScore");

    [Fact]
    public void BuySkinWithDiamondsAndPlayWithIt()
    {
        Saved("Diamond", 100);
        Browse("Borscht");
        Assert.Equal("25", Text("SkinPriceText"));
        Assert.False(Shown("Plankton_Lock"));
        Assert.True(Shown("Borscht_Lock"));
        Buy();
        Assert.False(Shown("Borscht_Lock"));
        // 100 − 25 = 75, both on screen and in the saved Diamond pref, so a purchase is saved at
        // once. Playing afterwards saves Borscht's index, 16, as the active skin.
        Assert.Equal(75, Diamonds);
        Assert.Equal(75, Pref("Diamond"));
        Assert.Equal("2/26", Text("PlanktonsCount"));
        Play();
        Assert.Equal(16, Pref("ActiveSkinIndex"));
        Assert.Equal(1, Pref("Borscht"));
    }

    [Fact]
    public void RightArrowRightAfterASwipePastTheLastSkinGoesBackToIt()
    {
        Browse("King Plankton");
        // A drag from x 900 to x 300 moves past the last skin. The right arrow, pressed just 0.05
        // s later, must still land back on King Plankton.
        Device.Drag(900, 900, 300, 900, 0.2f);
        Run(0.05f);
        Click("RightArrow");
        Run(2);
        Assert.Equal("King Plankton", Text("SkinTitleText"));
    }

    [Fact]
    public void TooFewDiamondsLeavesSkinLocked()
    {
        Saved("Diamond", 20);
        Browse("Borscht");
        Assert.Equal("Buy", Sprite("PlayButton"));
        // With 20 of the 25 diamonds, Buy changes nothing. Pressing the button again does not
        // start play either: no tutorial appears and Menu stays at 36.
        Buy();
        Assert.Equal(20, Diamonds);
        Assert.Equal("1/26", Text("PlanktonsCount"));
        Assert.Equal(0, Pref("Borscht"));
        Click("PlayButton");
        Run(2);
        Assert.False(Shown("Tutorial"));
        Assert.Equal(36f, Find("Menu").transform.localPosition.y);
    }

    [Fact]
    public void RandomPlaysAnOwnedSkin()
    {
        Saved("Diamond", 25);
        Browse("Borscht");
        Buy();
        var played = new HashSet<int>();
        // Random may only pick owned skins, so every played index must be 0 or 16. Up to four
        // games are played, stopping early once 16 has appeared.
        for (int i = 0; i < 4 && !played.Contains(16); i++)
        {
            Browse("Plankton", "LeftArrow");
            Browse("Random");
            PlayToGameOver();
            played.Add(Pref("ActiveSkinIndex"));
            Click("HomeButton");
            Run(2);
        }
        Assert.Subset(new HashSet<int> { 0, 16 }, played);
        Assert.Contains(16, played);
    }

    [Fact]
    public void AchievementBannerFiresOnceAndSkinUnlocksAtGoal()
    {
        // With 498 orbs saved, the first eaten orb makes 499 without the banner. The second orb
        // must show the banner exactly once, and The Witch unlocks only when it is bought after
        // that.
        Saved("OrbCount", 498);
        Browse("The Witch");
        Buy();
        Assert.Equal(0, Pref("The Witch"));
        Browse("Plankton", "LeftArrow");
        Play();
        Click("GodModeButton");
        var banner = Find("AchievementBanner").GetComponent<Image>();
        Eat("Orb");
        Run(0.1f);
        Assert.Equal(499, Pref("OrbCount"));
        Assert.False(banner.enabled);
        Eat("Orb");
        ShownOnce(() => banner.enabled);
        // God mode is switched off so that hitting a jelly ends the game.
        Click("GodModeButton");
        HitJelly();
        Assert.True(Until(() => Shown("HomeButton"), 5));
        Click("HomeButton");
        Run(2);
        Browse("The Witch");
        Buy();
        Assert.Equal(1, Pref("The Witch"));
    }

    [Fact]
    public void UnpaidPurchaseSkinStaysLocked()
    {
        Browse("Rodrigo");
        Buy();
        Assert.Equal(0, Pref("Rodrigo"));
        Assert.Equal(0, Diamonds);
        // An unpaid purchase credits no diamonds, and the menu is left interactable with no wait
        // overlay.
        Assert.True(Find("Menu").GetComponent<CanvasGroup>().interactable);
        Assert.False(Shown("PleaseWait"));
    }

    [Fact]
    public void PaidPurchaseSkinsUnlockWithTheirExtras()
    {
        GoogleIABDevice.MarkPaid("plrodrigo");
        GoogleIABDevice.MarkPaid("plphillgates");
        GoogleIABDevice.MarkPaid("plcoindoubler");
        GoogleIABDevice.MarkPaid("pldisableads");
        GoogleIABDevice.MarkPaid("pltwolives");
        Browse("Phill Gates");
        Buy();
        Browse("Rodrigo");
        Buy();
        // By this point the two purchases have credited 1250 diamonds in total.
        Assert.Equal(1250, Diamonds);
        Browse("Fuzzy P.");
        Buy();
        Browse("Joan Plankoway");
        Buy();
        Browse("Kiano East");
        Buy();
        Assert.Equal("6/26", Text("PlanktonsCount"));
        Assert.Null(AdScreen.Banner);
        Play();
        Click("GodModeButton");
        // Collectables[1] is spawned and eaten as a Diamond, raising the total from 1250 to 1252.
        Game.Spawn(Game.Collectables[1]);
        Eat("Diamond");
        Run(0.3f);
        Assert.Equal(1252, Diamonds);
    }

    static GameManager Game => GameManager.instance;

    [Fact]
    public void GemsMenuOpensClosesAndPaidPackAddsOnce()
    {
        PlayToGameOver();
        Click("EnterGemsButton");
        Run(1);
        Assert.Equal(-50f, Find("GemsMenu").transform.localPosition.y);
        Assert.False(Find("Menu").GetComponent<CanvasGroup>().interactable);
        // The pack's button name depends on PL_Prefs.ActiveShop.
        string pack = PL_Prefs.ActiveShop == 1 ? "Shop1Gems100" : "Shop2Gems100";
        int before = Diamonds;
        Click(pack);
        Run(2);
        // A click on an unpaid pack adds nothing. Once the pack is paid, exactly 100 is added,
        // both on screen and in the saved pref.
        Assert.Equal(before, Diamonds);
        GoogleIABDevice.MarkPaid("pl_gems100");
        Click(pack);
        Run(2);
        Assert.Equal(before + 100, Diamonds);
        Assert.Equal(before + 100, Pref("Diamond"));
        Click("ExitGemsButton");
        Run(1);
        // Closing moves GemsMenu back to −1406 and Menu to 36, and makes the menu interactable
        // again.
        Assert.Equal(-1406f, Find("GemsMenu").transform.localPosition.y);
        Assert.Equal(36f, Find("Menu").transform.localPosition.y);
        Assert.True(Find("Menu").GetComponent<CanvasGroup>().interactable);
    }
}
