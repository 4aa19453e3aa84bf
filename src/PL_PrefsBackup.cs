/*
 * On first use of Backup or Restore, builds one PrefsBackup over the fixed progress keys plus two
 * keys per skin, then forwards both calls to it.
 */
using QUADETRA.QUADETRAExtendedPlayerPrefs;
using System.Collections.Generic;
using UnityEngine;
using System;
using Object=UnityEngine.Object;

public class PL_PrefsBackup
{
    static PrefsBackup prefsBackup;
    static List<SSSkin> skinsList;

    static PL_PrefsBackup()
    {

        Dictionary<string, PrefsBackupTypes> names = new Dictionary<string, PrefsBackupTypes>
        {
            {"CherryCount", PrefsBackupTypes.INT},
            {"JellyCount", PrefsBackupTypes.INT},
            {"FurrBallCount", PrefsBackupTypes.INT},
            {"WingmanAwake", PrefsBackupTypes.BOOL},
            {"OrbCount", PrefsBackupTypes.INT},
            {"Diamond", PrefsBackupTypes.INT},
            {"HighScore", PrefsBackupTypes.INT},

        };

        // FindObjectOfType gives null when no SkinsPrefsBackup is active, so the first call must
        // happen while one is in the scene.
        SkinsPrefsBackup skinsPrefsBackup = Object.FindObjectOfType<SkinsPrefsBackup>();
        skinsList = skinsPrefsBackup.skinsList;
        foreach (var skin in skinsList)
        {
            // Dictionary.Add throws on a duplicate key, so two skins with the same title, or a
            // title equal to a fixed key, break the static constructor.
            names.Add(skin.skinInfo.title.text, PrefsBackupTypes.INT);
            names.Add(skin.skinInfo.title.text + "_Locked", PrefsBackupTypes.BOOL);
        }
        prefsBackup = new PrefsBackup(names);
    }

    public static void Backup()
    {
        prefsBackup.Backup();
    }
    public static void Restore()
    {
        prefsBackup.Restore();
    }

}
