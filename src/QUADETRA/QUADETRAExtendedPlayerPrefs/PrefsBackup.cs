/*
 * Backup reads each named key through ExtendedPlayerPrefs, so unflushed values are included, and
 * writes one line per key. Restore parses the lines back by the type in the names map and then
 * flushes. Backup and Restore must use the same map, because Restore ignores any line whose key
 * the map does not hold.
 */
using System.Collections.Generic;
using System.IO;

namespace QUADETRA.QUADETRAExtendedPlayerPrefs
{
    /// <summary>
    /// Copies the named keys to a file in the app's external folder, one "key=value" line each, so
    /// they outlive the prefs.
    /// </summary>
    public class PrefsBackup
    {
        private const string FileName = "PrefsBackup.txt";
        /// <summary>
        /// Maps each key name to its stored type, which decides how the value is read in Backup and
        /// parsed in Restore.
        /// </summary>
        private readonly Dictionary<string, PrefsBackupTypes> names;

        public PrefsBackup(Dictionary<string, PrefsBackupTypes> names)
        {
            this.names = names;
        }

        private static string FilePath
        {
            get { return Path.Combine(ExtendedPlayerPrefsUtils.ExternalPath, FileName); }
        }

        public void Backup()
        {
            var lines = new List<string>();
            foreach (var name in names)
            {
                // bool.ToString writes True or False, which bool.Parse reads back.
                if (name.Value == PrefsBackupTypes.BOOL)
                    lines.Add(name.Key + "=" + ExtendedPlayerPrefs.GetBool(name.Key, false));
                else
                    lines.Add(name.Key + "=" + ExtendedPlayerPrefs.GetInt(name.Key, 0));
            }
            string path = FilePath;
            // Creates the folder if it is missing. File.WriteAllLines then replaces any earlier
            // backup.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
        }

        public void Restore()
        {
            string path = FilePath;
            if (!File.Exists(path))
                return;
            foreach (var line in File.ReadAllLines(path))
            {
                // Splitting at the last '=' lets keys contain '='. The line a=b=1 gives key a=b
                // and value 1.
                int split = line.LastIndexOf('=');
                PrefsBackupTypes type;
                // Lines with no '=' or with a key outside the map are skipped. A value that fails
                // to parse throws, so the values restored before it are never flushed.
                if (split < 0 || !names.TryGetValue(line.Substring(0, split), out type))
                    continue;
                string key = line.Substring(0, split), value = line.Substring(split + 1);
                if (type == PrefsBackupTypes.BOOL)
                    ExtendedPlayerPrefs.SetBool(key, bool.Parse(value));
                else
                    ExtendedPlayerPrefs.SetInt(key, int.Parse(value));
            }
            // Flush writes the restored values to PlayerPrefs and saves at once.
            ExtendedPlayerPrefs.Flush();
        }
    }
}
