// Saved prefs (encrypted, flushed on pause and quit, backup) and the database's CSV loader.
using System.IO;
using QUADETRA.QUADETRAExtendedPlayerPrefs;
using UnityEngine;
using Xunit;

public class PrefsAndDataTests : PersonHarness
{
    /// <summary>
    /// This is the file the prefs are flushed to, with each key and its value separated by tabs.
    /// Tests read it to see what has been written so far.
    /// </summary>
    static string PrefsFile => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

    // A restored gem pack credits 100 diamonds, which the game keeps unsaved until a flush.
    static void EarnHundredDiamonds()
    {
        Restart(() => Owns("pl_gems100"));
        Click("PosterCancle");
        Run(1);
        Assert.Equal("100", Text("DiamondScore"));
        Assert.DoesNotContain("\tDiamond\t", File.ReadAllText(PrefsFile));
    }

    [Fact]
    public void ProgressIsSavedEncryptedOnPauseAndSurvivesARestart()
    {
        EarnHundredDiamonds();
        Device.Pause();
        string saved = File.ReadAllText(PrefsFile);
        // The value is stored behind the #QE# prefix, not as the plain number. Reading 100 back
        // after a restart shows that it is decoded again on load.
        Assert.Contains("\tDiamond\t#QE#", saved);
        Assert.DoesNotContain("\tDiamond\t100", saved);
        Device.Resume();
        Restart();
        Assert.Equal("100", Text("DiamondScore"));
    }

    [Fact]
    public void ProgressIsSavedOnQuit()
    {
        EarnHundredDiamonds();
        Device.Key(KeyCode.Escape);
        Engine.Frame();
        // Answer 1 quits the game, and quitting must flush Diamond to the file.
        NativeDialog.Answer(1);
        Assert.Contains("\tDiamond\t#QE#", File.ReadAllText(PrefsFile));
    }

    [Fact]
    public void BackupRestoresTheProgressKeysAfterTheAppDataIsCleared()
    {
        Restart(() =>
        {
            ExtendedPlayerPrefs.SetInt("Diamond", 40);
            ExtendedPlayerPrefs.SetInt("Rodrigo", 1);
            ExtendedPlayerPrefs.Flush();
        });
        Click("PosterCancle");
        // The backup is taken after the flush. Deleting the file drops diamonds to 0, and
        // restoring brings back both Diamond (40) and the Rodrigo skin (2/26).
        PL_PrefsBackup.Backup();
        Restart(() => File.Delete(PrefsFile));
        Assert.Equal("0", Text("DiamondScore"));
        PL_PrefsBackup.Restore();
        Restart();
        Assert.Equal("40", Text("DiamondScore"));
        Assert.Equal("2/26", Text("PlanktonsCount"));
    }

    [Fact]
    public void CsvReplacesATablesRows()
    {
        // A return of 0 means the rows were inserted. The table's rows are replaced, so the single
        // DeepDive row becomes the poster and supplies its link.
        Assert.Equal(0, LoadCsvToDB.ParseAndInsert("Priority,Name,Link,AppAddress\n1,DeepDive,https://deep.example,com.example.deepdive", "PromosAndOrderAndroid"));
        Restart();
        Assert.Equal("DeepDive_v", Sprite("Poster"));
        Click("PosterOk");
        Assert.Contains("https://deep.example", Device.OpenedUrls);
    }

    [Fact]
    public void EmptyCsvGivesAnErrorCodeAndLeavesTheTable()
    {
        // Both empty text and a header with no rows return -1. The default table is kept, so
        // JellyJump is still the poster.
        Assert.Equal(-1, LoadCsvToDB.ParseAndInsert("", "PromosAndOrderAndroid"));
        Assert.Equal(-1, LoadCsvToDB.ParseAndInsert("Priority,Name,Link,AppAddress", "PromosAndOrderAndroid"));
        Restart();
        Assert.Equal("JellyJump_v", Sprite("Poster"));
    }
}
