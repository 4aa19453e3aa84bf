namespace QUADETRA.QUADETRAExtendedPlayerPrefs
{
    /// <summary>
    /// Tells PrefsBackup whether a key is read, written and parsed as an int or as a bool.
    /// </summary>
    public enum PrefsBackupTypes
    {
        INT,
        BOOL,
    }
}
