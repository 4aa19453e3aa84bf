// Shared test harness: a fresh world per test, built by the host's scene builders, and the person's actions.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using QUADETRA.QUADETRAExtendedPlayerPrefs;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Harness : IDisposable
{
    // Screen pixels: x 0..1440 (world x + 720), y 0..1572 (world y).
    public const float CenterX = Scenes.ScreenWidth / 2f;

    // The game's static fields as a fresh process has them (types with an explicit static constructor are left alone).
    static readonly (FieldInfo field, object value)[] Statics = typeof(GameManager).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters && (t.TypeInitializer == null || t.Attributes.HasFlag(TypeAttributes.BeforeFieldInit)))
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

    protected Harness()
    {
        // The last test's prefs go to its own folder, not into this one.
        ExtendedPlayerPrefs.Flush();
        Engine.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "planktons-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Application.persistentDataPath);
        Online(true);
        Console.SetOut(Output = new StringWriter());
        Scenes.RegisterAll();
        Restart();
    }

    // What the game and the devices printed in this test (SDK calls, script exceptions); GAME_LOG=<file> keeps it.
    protected static StringWriter Output;

    public void Dispose()
    {
        if (Environment.GetEnvironmentVariable("GAME_LOG") is string log)
            File.AppendAllText(log, Output.ToString());
    }

    // A new world on the same saved data (the app started again): Loading until the main menu is up.
    protected static void Restart(Action beforeStart = null)
    {
        ExtendedPlayerPrefs.Flush();
        Engine.Reset();
        foreach (var (field, value) in Statics)
            field.SetValue(null, value);
        beforeStart?.Invoke();
        SceneRegistry.LoadScene("Loading");
        Assert.True(Engine.RunUntil(() => GameObject.FindGameObjectWithTag("GameStateController") != null, 30), "no main menu");
        Engine.Run(1);
    }

    // Saved progress of an earlier session (written before the app starts again; its start-up poster is closed).
    protected static void Saved(string key, int value)
    {
        Restart(() => { ExtendedPlayerPrefs.SetInt(key, value); ExtendedPlayerPrefs.Flush(); });
        if (Shown("PosterCancle"))
            Click("PosterCancle");
        Run(0.5f);
    }

    protected static int Pref(string key) => ExtendedPlayerPrefs.GetInt(key, 0);

    protected static void Online(bool online) => InternetChecker.HostName = online ? "localhost" : "offline.invalid";

    protected static void Run(float seconds) => Engine.Run(seconds);

    protected static bool Until(Func<bool> condition, float seconds = 10) => Engine.RunUntil(condition, seconds);

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static string Text(string name) => GameObject.Find(name)?.GetComponent<Text>().text;

    protected static int Number(string name) => int.Parse(Text(name));

    // Clicks an active button by name (failing the test when it cannot be clicked) and runs a frame.
    protected static void Click(string name)
    {
        Assert.True(Device.Click(name), "cannot click " + name);
        Engine.Frame();
    }

    // A swipe below the middle of the screen by (dx, dy) pixels.
    protected static void Swipe(float dx, float dy, float seconds = 0.1f) => Device.Drag(CenterX, 100, CenterX + dx, 100 + dy, seconds);

    // Swipes the plankton onto a world point (a swipe moves it twice the finger's way on this screen).
    protected static void MoveTo(Vector3 target)
    {
        Vector3 way = (target - Player.transform.position) / 2;
        Swipe(way.x, way.y);
    }

    // Waits for the next object with that tag and swipes onto it until it is taken (by default: gone, or back from
    // the pool far away, as orbs come back at least 300 from the plankton).
    protected static void Eat(string tag, Func<bool> taken = null)
    {
        Assert.True(Until(() => Tagged(tag).Length > 0), "no " + tag);
        GameObject target = Tagged(tag)[0];
        Vector3 at = target.transform.position;
        taken ??= () => !target.activeInHierarchy || Vector3.Distance(target.transform.position, at) > 290;
        for (int i = 0; i < 5 && !taken(); i++)
        {
            MoveTo(target.transform.position);
            Until(taken, 0.3f);
        }
        Assert.True(taken(), tag + " not eaten");
    }

    protected static GameObject Player => GameObject.FindGameObjectWithTag("Player");

    // The active objects with a tag, found as the host finds them.
    protected static GameObject[] Tagged(string tag) => UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.tag == tag).ToArray();

    // A banner just shown by the last orb hides by itself and does not show again at the next orb.
    protected static void ShownOnce(Func<bool> banner)
    {
        Run(0.1f);
        Assert.True(banner());
        Assert.True(Until(() => !banner(), 4));
        Eat("Orb");
        Run(0.1f);
        Assert.False(banner());
    }

    // Eats orbs with god mode on until the score reaches at least that much.
    protected static void ScoreUpTo(int score)
    {
        Click("GodModeButton");
        while (Number("GameScore") < score)
            Eat("Orb");
        Click("GodModeButton");
    }

    // Swipes onto the nearest jelly until it has hit the plankton (its electric death shows, or after a revive the
    // dying plankton) or the game is over.
    protected static void HitJelly()
    {
        Func<bool> hit = () => Player.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled
            || Find("ElectricJelly").GetComponent<SpriteRenderer>().enabled || !Shown("GameScore");
        for (int i = 0; i < 20 && !hit(); i++)
        {
            Assert.True(Until(() => Tagged("Enemy").Length > 0), "no jelly");
            MoveTo(Tagged("Enemy").OrderBy(j => Vector3.Distance(j.transform.position, Player.transform.position)).First().transform.position);
            Until(hit, 0.2f);
        }
        Assert.True(hit(), "no jelly hit");
    }

    // Play from the main menu: the menus slide away, then a tap below the tutorial starts the level.
    protected static void Play()
    {
        Click("PlayButton");
        Assert.True(Until(() => Shown("Tutorial")), "no tutorial");
        Device.Tap(CenterX, 100);
        Assert.False(Shown("Tutorial"));
    }
}
