// Small additions to the shared harness for the menu, ads, purchase and data tests.
using System;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public abstract class PersonHarness : Harness
{
    // What the device prints (dialogs, shares, the leaderboard) while the person acts.
    protected static string Printed(Action act)
    {
        TextWriter was = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try { act(); }
        finally { Console.SetOut(was); }
        return printed.ToString();
    }

    protected static string Sprite(string name) => Find(name).GetComponent<Image>().sprite?.name;

    // Plays a round and swipes onto the jellies until the game-over screen is up with its buttons.
    protected static void PlayToGameOver()
    {
        Play();
        Assert.True(Until(() =>
        {
            // The farthest: the jelly that ended the last round may still lie where the plankton is.
            GameObject jelly = Tagged("Enemy").OrderByDescending(e => Vector3.Distance(e.transform.position, Player.transform.position)).FirstOrDefault();
            if (!Shown("ScoreGameOver") && jelly != null)
                MoveTo(jelly.transform.position);
            return Shown("HomeButton");
        }, 60), "no game over");
        Run(1);
    }

    // The store account owns these products before the app starts (bought on another device).
    protected static void Owns(params string[] skus)
    {
        foreach (string sku in skus)
        {
            GoogleIABDevice.MarkPaid(sku);
            GoogleIAB.purchaseProduct(sku);
        }
    }

    // The app goes to the background and comes back.
    protected static void Background()
    {
        Device.Pause();
        Engine.Frame();
        Device.Resume();
        Run(1);
    }
}
