// The start: a headless host that builds the scenes in code and drives frames from typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the game, then reads one command per line from standard input. Each command calls into
/// Engine or Device. The loop ends on quit, at the end of input, or once the engine has quit.
/// </summary>
public static class Program
{
    const string Help = "commands: wait <seconds> | tap <x> <y> | drag <x1> <y1> <x2> <y2> [seconds] | click <object name> | "
        + "key escape | pause | resume | offline | online | closead | dialog <0|1> | texts | find <tag or name> | help | quit";

    public static int Main(string[] args)
    {
        // "--data <folder>" picks the save folder. If the flag is missing or is the last argument,
        // a "data" folder under the working directory is used. For example, args {"--data",
        // "saves"} gives dataIndex 0, and 0 + 1 < 2, so "saves" is used.
        int dataIndex = Array.IndexOf(args, "--data");
        Application.persistentDataPath = Path.GetFullPath(dataIndex >= 0 && dataIndex + 1 < args.Length ? args[dataIndex + 1] : "data");
        // Created before any scene is built so scripts that save under persistentDataPath find it;
        // CreateDirectory leaves an existing folder as it is.
        Directory.CreateDirectory(Application.persistentDataPath);
        InternetChecker.HostName = "localhost";
        Console.WriteLine("data folder: " + Application.persistentDataPath);

        Scenes.RegisterAll();
        SceneRegistry.LoadScene("Loading");
        string progress = null;
        // Loading runs until the game scene's menu is there, showing the progress as it changes.
        Engine.RunUntil(() =>
        {
            GameObject percent = GameObject.Find("ProgressPercent");
            // While ProgressPercent is absent, the last value is kept, so nothing is printed.
            // Otherwise it joins the percent text, a space and ProgressText's text. This needs
            // ProgressText whenever ProgressPercent exists; Scenes.BuildLoading creates the two
            // together.
            string now = percent == null ? progress : percent.GetComponent<Text>().text + " " + GameObject.Find("ProgressText").GetComponent<Text>().text;
            if (now != progress)
                Console.WriteLine("loading " + (progress = now));
            // Only the GamePlay scene's menu object carries this tag, so finding it means that
            // scene is built.
            return GameObject.FindGameObjectWithTag("GameStateController") != null;
        }, 60);
        // One more second of frames, so the listing below shows the menu as it settles rather than
        // as first built.
        Engine.Run(1);
        Texts();

        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            // Only spaces separate words, and runs of them are dropped: "tap  10 20" gives three
            // words.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                // Command returns false only for "quit".
                if (!Command(words[0], words.Skip(1).ToArray()))
                    break;
            }
            catch (FormatException)
            {
                // A number that fails to parse lands here, so the help is shown and the host keeps
                // reading.
                Console.WriteLine(Help);
            }
            catch (IndexOutOfRangeException)
            {
                // A missing argument, such as a bare "tap", indexes past the array and also shows
                // the help.
                Console.WriteLine(Help);
            }
        }
        // Ending by "quit" or end of input still goes through Application.Quit, so the game sees a
        // normal quit.
        if (!Engine.HasQuit)
            Application.Quit();
        Console.WriteLine("quit");
        return 0;
    }

    static bool Command(string command, string[] a)
    {
        switch (command)
        {
            case "wait": Engine.Run(F(a[0])); break;
            case "tap": Device.Tap(F(a[0]), F(a[1])); break;
            // The fifth argument is optional and defaults to 0.3 seconds.
            case "drag": Device.Drag(F(a[0]), F(a[1]), F(a[2]), F(a[3]), a.Length > 4 ? F(a[4]) : 0.3f); break;
            case "click":
                // Object names may contain spaces, so the words are joined back.
                if (!Device.Click(string.Join(" ", a)))
                    Console.WriteLine("nothing to click: " + string.Join(" ", a));
                break;
            case "key":
                // Only escape is supported; any other key takes the FormatException path and
                // prints the help.
                if (a[0] != "escape")
                    throw new FormatException();
                Device.Key(KeyCode.Escape);
                break;
            case "pause": Device.Pause(); break;
            case "resume": Device.Resume(); break;
            case "offline": InternetChecker.HostName = "offline.invalid"; break;
            case "online": InternetChecker.HostName = "localhost"; break;
            case "closead":
                if (AdScreen.Showing == null)
                    Console.WriteLine("no ad on screen");
                // Close is called even when no ad is showing.
                AdScreen.Close(true);
                break;
            case "dialog":
                if (NativeDialog.Current == null)
                    Console.WriteLine("no dialog on screen");
                else
                    NativeDialog.Answer(int.Parse(a[0]));
                break;
            case "texts": Texts(); break;
            case "find": Find(string.Join(" ", a)); break;
            case "quit": return false;
            default: Console.WriteLine(Help); break;
        }
        return true;
    }

    static float F(string s)
    {
        // Invariant culture, so "0.5" parses the same whatever the machine's locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    // The active objects of the scene.
    static List<GameObject> Objects()
    {
        // Every GameObject has a Transform, so this lists each active object once; inactive ones
        // are not found.
        return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToList();
    }

    // The texts on screen, then the buttons a click would press.
    static void Texts()
    {
        List<string> buttons = new List<string>();
        foreach (GameObject go in Objects())
        {
            Vector3 at = go.transform.position;
            // Skips objects whose world position is off the camera set up in Scenes.MainCamera: x
            // beyond ±720 or y outside 0..1572. The edges are kept, so an object at x = 720 is
            // listed.
            if (Mathf.Abs(at.x) > Scenes.ScreenWidth / 2 || at.y < 0 || at.y > Scenes.ScreenHeight)
                continue;
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
                Console.WriteLine("  " + go.name + ": " + text.text);
            Button button = go.GetComponent<Button>();
            // A button is listed only if it and every CanvasGroup on it or its ancestors allow
            // interaction.
            if (button != null && button.enabled && button.interactable && Interactable(go.transform))
                buttons.Add(go.name);
        }
        Console.WriteLine("  buttons: " + string.Join(", ", buttons));
        if (AdScreen.Showing != null)
            Console.WriteLine("  ad on screen: " + AdScreen.Showing);
        if (NativeDialog.Current != null)
            Console.WriteLine("  dialog on screen: " + NativeDialog.Current);
    }

    static bool Interactable(Transform t)
    {
        CanvasGroup group = t.GetComponent<CanvasGroup>();
        // Walks up to the root. A level with no CanvasGroup counts as allowing.
        return (group == null || group.interactable) && (t.parent == null || Interactable(t.parent));
    }

    static void Find(string what)
    {
        foreach (GameObject go in Objects())
        {
            // Exact, case-sensitive match on either the name or the tag.
            if (go.name == what || go.tag == what)
                Console.WriteLine("  " + go.name + " (" + go.tag + ") at " + go.transform.position);
        }
    }
}
