using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : Harness
{
    static GameManager Game => GameManager.instance;

    static int Diamonds => Number("DiamondScore");

    // Drops a collectable where the game drops them (the game's own Spawn) and eats it.
    static void Drop(int collectable, string tag)
    {
        Game.Spawn(Game.Collectables[collectable]);
        Eat(tag);
    }

    [Fact]
    public void EatingOrbsRaisesScoreSpawnsNextOrbAndPassesGates()
    {
        Play();
        Click("GodModeButton");
        Eat("Orb");
        Assert.Equal("1", Text("GameScore"));
        Assert.NotEmpty(Tagged("Orb"));
        Assert.True(Until(() => Tagged("Enemy").Length == 1));
        while (Number("GameScore") < 10)
            Eat("Orb");
        // Gate 2 lets two jellies out.
        Assert.True(Until(() => Tagged("Enemy").Length == 2, 5));
    }

    [Fact]
    public void NewBestScoreShowsItsBannerOnce()
    {
        Saved("HighScore", 2);
        Play();
        Click("GodModeButton");
        var banner = Find("NewRecord").GetComponent<SpriteRenderer>();
        Eat("Orb");
        Assert.False(banner.enabled);
        // Until the best is passed (two orbs may be eaten in one go).
        while (Number("GameScore") <= 2)
            Eat("Orb");
        ShownOnce(() => banner.enabled);
    }

    [Fact]
    public void FirstScoreEverShowsNoBanner()
    {
        Play();
        Click("GodModeButton");
        Eat("Orb");
        Run(0.1f);
        Assert.False(Find("NewRecord").GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void DiamondFliesToCounterAndAddsOne()
    {
        Play();
        Click("GodModeButton");
        Drop(1, "Diamond");
        Run(0.3f);
        Assert.Equal(1, Diamonds);
    }

    [Fact]
    public void CherryLetsJelliesBeEatenUntilTheModeEnds()
    {
        Play();
        Click("GodModeButton");
        Eat("Orb");
        Drop(2, "Switch");
        Click("GodModeButton");
        Assert.True(Until(() => Tagged("Enemy").Any(j => j.GetComponent<Collider2D>().enabled)));
        int score = Number("GameScore");
        Eat("Enemy", () => Number("GameScore") > score);
        Run(0.1f);
        Assert.InRange(Number("GameScore"), score + 1, score + 2);
        Assert.True(Shown("GameScore"));
        Run(4);
        HitJelly();
    }

    [Fact]
    public void IceSlowsJelliesUntilItMelts()
    {
        Play();
        Click("GodModeButton");
        Assert.True(Until(() => Tagged("Enemy").Any(j => j.GetComponent<Collider2D>().enabled), 5));
        GameObject jelly = Tagged("Enemy")[0];
        float Speed() { Vector3 a = jelly.transform.position; Run(0.25f); return Vector3.Distance(a, jelly.transform.position); }
        float before = Speed();
        Drop(3, "Ice");
        float frozen = Speed();
        Run(5);
        float melted = Speed();
        Assert.True(frozen < before * 0.8f, before + " " + frozen);
        Assert.True(melted > frozen * 1.2f, frozen + " " + melted);
    }

    static bool Lit(GameObject jelly) => jelly.GetComponent<EnemyController>().Light.activeSelf;

    [Fact]
    public void JelliesLaunchAfterTheirLightInFiveColoursAndEatingAllFiveBringsADancingBoss()
    {
        Play();
        // A new jelly shows only its light and stays put until the light goes out, then it launches.
        GameObject jelly = Assert.Single(Tagged("Enemy"));
        Vector3 at = jelly.transform.position;
        Assert.True(Lit(jelly) && !jelly.GetComponent<SpriteRenderer>().enabled);
        Assert.True(Until(() => !Lit(jelly) || jelly.transform.position != at, 3));
        Assert.Equal(at, jelly.transform.position);
        Run(0.2f);
        Assert.NotEqual(at, jelly.transform.position);
        // Gate 5 (score 80) lets five out (a cherry taken on the way delays them), in five distinct colours.
        ScoreUpTo(80);
        Click("GodModeButton");
        Assert.True(Until(() => Tagged("Enemy").Length == 5 && !Tagged("Enemy").Any(Lit) && !Game.GetPacManMode(), 25));
        Color[] colours = Tagged("Enemy").Select(j => j.GetComponent<SpriteRenderer>().color).ToArray();
        Assert.Equal(5, colours.Distinct().Count());
        Assert.All(colours, c => Assert.Contains((Color32)c, ColorManager.JellyColors));
        // A cherry, then the nearest jelly each time (in pac-man mode a swipe moves the plankton 1.35 times the finger's way).
        Drop(2, "Switch");
        for (int i = 0; i < 30 && Tagged("Enemy").Length > 0; i++)
        {
            jelly = Tagged("Enemy").OrderBy(j => Vector3.Distance(j.transform.position, Player.transform.position)).First();
            Vector3 way = (jelly.transform.position + (Vector3)jelly.GetComponent<Rigidbody2D>().velocity * 0.1f - Player.transform.position) / 1.35f;
            Swipe(way.x, way.y);
        }
        Assert.Empty(Tagged("Enemy"));
        // The next wave brings the boss in the colour of the dance logged for it, and it goes into that dance.
        Assert.True(Until(() => Tagged("EnemyBoss").Length == 1, 20), "no boss");
        GameObject boss = Tagged("EnemyBoss")[0];
        bool snake = Output.ToString().Contains("Boss Snake Appeared");
        Assert.True(snake || Output.ToString().Contains("Boss Stripes Appeared"));
        Assert.Equal(ColorManager.JellyColors[snake ? 0 : 2], (Color32)boss.GetComponent<SpriteRenderer>().color);
        Vector3 start = snake ? new Vector3(605, 1457) : new Vector3(-570, 936);
        Assert.True(Until(() => Vector3.Distance(boss.transform.position, start) < 1, 8), "no dance");
        Run(1);
        Assert.True(Vector3.Distance(boss.transform.position, start) > 100);
    }

    // The first hit: score 16 or more offers a revive for diamonds on a 4 s timer.
    static void DieWithRevive()
    {
        Play();
        ScoreUpTo(16);
        HitJelly();
        Assert.True(Until(() => Shown("TimerButton"), 2));
    }

    [Fact]
    public void PayingTheReviveCostRevivesAndASecondHitEndsAtOnce()
    {
        Saved("Diamond", 20);
        DieWithRevive();
        Vector3 at = Player.transform.position;
        Swipe(100, 100);
        Assert.Equal(at, Player.transform.position);
        int cost = Number("ReviveCost"), score = Number("GameScore"), diamonds = Diamonds;
        Assert.InRange(cost, (int)System.Math.Round(score * 0.2), System.Math.Min(15, (int)System.Math.Round(score * 0.25)));
        Click("TimerButton");
        Assert.False(Shown("TimerButton"));
        Assert.Equal(diamonds - cost, Diamonds);
        // God mode while the swipes come back: the stand-in's physics has no repel to push away a jelly that comes by.
        Click("GodModeButton");
        Run(2);
        Assert.True(Shown("GameScore"));
        Swipe(at.x > 0 ? -50 : 50, 0);
        Assert.NotEqual(at.x, Player.transform.position.x);
        Click("GodModeButton");
        // A second hit ends the game at once, with no second offer.
        HitJelly();
        Run(1.2f);
        Assert.False(Shown("TimerButton"));
        Assert.True(Until(() => Shown("ScoreGameOver"), 3));
    }

    [Fact]
    public void TooFewDiamondsOpensGemShopFromTimer()
    {
        DieWithRevive();
        Click("TimerButton");
        Run(1);
        Assert.Equal(-50f, Find("GemsMenu").transform.localPosition.y);
        Assert.True(Shown("ExitGemsButton"));
        Click("ExitGemsButton");
        Run(0.5f);
        Assert.True(Shown("TimerButton"));
        Assert.True(Until(() => Shown("ScoreGameOver"), 6));
    }

    [Fact]
    public void TimerRunningOutEndsTheGame()
    {
        DieWithRevive();
        Assert.True(Until(() => !Shown("TimerButton"), 5));
        Assert.True(Until(() => Shown("ScoreGameOver"), 3));
    }

    [Fact]
    public void HitWithLowScoreEndsWithoutReviveAndTheJellyLeaves()
    {
        Play();
        HitJelly();
        // At the level's end the jelly leaves for a corner off screen while it fades.
        GameObject jelly = Tagged("Enemy")[0];
        Vector3 last = jelly.transform.position;
        Assert.True(Until(() => { if (jelly.activeInHierarchy) last = jelly.transform.position; return !jelly.activeInHierarchy; }, 3));
        Assert.True(Mathf.Abs(last.x) > Scenes.ScreenWidth / 2f, last.ToString());
        Assert.False(Shown("TimerButton"));
        Assert.True(Until(() => Shown("ScoreGameOver"), 3));
    }

    [Fact]
    public void GameOverShowsScoresPostsAndHomeGoesToMenu()
    {
        Play();
        Click("GodModeButton");
        Eat("Orb");
        Eat("Orb");
        Click("GodModeButton");
        HitJelly();
        Assert.True(Until(() => Shown("HomeButton"), 5));
        int score = Number("ScoreGameOver");
        Assert.True(score >= 2);
        Assert.Equal("Best: " + score, Text("BestScoreGameOver"));
        Assert.Contains("ReportScore " + score + " PlanktonsLeaderboard", Output.ToString());
        Assert.Equal(score, Pref("HighScore"));
        Click("HomeButton");
        Run(2);
        Assert.False(Shown("ScoreGameOver"));
        Assert.Equal(36f, Find("Menu").transform.localPosition.y);
        Play();
    }
}
