/*
 * Checks start-up and first play from the plain Harness. The Loading scene must count its progress
 * up to 100% and then hand over to the menu. Play must wait for a tap low on the screen before the
 * level starts, and swipes must move the player.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : Harness
{
    [Fact]
    public void LoadingReachesFullAndOpensMainMenu()
    {
        Engine.Reset();
        SceneRegistry.LoadScene("Loading");
        var seen = new List<string>();
        // On every step while the percentage is shown, its text is recorded. The last entry is
        // therefore the value shown just before the menu appeared.
        Assert.True(Until(() => { if (Shown("ProgressPercent")) seen.Add(Text("ProgressPercent")); return Shown("Menu"); }, 30));
        Assert.Equal("100%", seen[seen.Count - 1]);
        Assert.False(Shown("LoadingCanvas"));
        Assert.True(Shown("PlayButton"));
        Run(0.1f);
        Assert.Equal("Plankton", Text("SkinTitleText"));
    }

    [Fact]
    public void PlayShowsTutorialAndTapBelowStartsLevel()
    {
        Click("PlayButton");
        Assert.True(Until(() => Shown("Tutorial"), 3));
        Assert.Equal(-1406f, Find("Menu").transform.localPosition.y);
        Assert.Empty(Tagged("Orb"));
        // A tap at y 500 leaves the tutorial open. A tap at y 100 closes it and starts the level
        // with one orb and a score of 0.
        Device.Tap(CenterX, 500);
        Assert.True(Shown("Tutorial"));
        Device.Tap(CenterX, 100);
        Assert.False(Shown("Tutorial"));
        Assert.Equal("0", Text("GameScore"));
        Assert.Single(Tagged("Orb"));
    }

    [Fact]
    public void SwipesMoveThePlankton()
    {
        Play();
        Vector3 start = Player.transform.position;
        Swipe(100, 50);
        // A (100, 50) swipe moves the player by (200, 100), twice the swipe. The horizontal drag
        // at y 400 that follows moves nothing.
        Assert.Equal(start + new Vector3(200, 100), Player.transform.position);
        Device.Drag(CenterX, 400, CenterX + 100, 400, 0.1f);
        Assert.Equal(start + new Vector3(200, 100), Player.transform.position);
    }
}
