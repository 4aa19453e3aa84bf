/*
 * Ints and bools written through SetInt and SetBool stay in a static dictionary until Flush. Flush
 * turns each value into a string through Encode, stores it with PlayerPrefs.SetString and saves.
 * Reads check that dictionary first and then decode the stored string. The AES key is the SHA-256
 * hash of EncryptionPassword, so the password must stay the same between writing and reading an
 * encrypted value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace QUADETRA.QUADETRAExtendedPlayerPrefs
{
    /// <summary>
    /// Writes are kept in memory until Flush stores them in PlayerPrefs and saves. After
    /// EnableEncryption values are stored AES-encrypted behind a marker; plain values still read.
    /// </summary>
    public class ExtendedPlayerPrefs
    {
        public static string EncryptionPassword = "YOUR_PREFS_KEY";
        private const string EncryptedMarker = "#QE#";

        /// <summary>
        /// Pending writes keyed by pref name. A later SetInt for the same key overwrites the
        /// earlier one, so Flush stores only the last value.
        /// </summary>
        private static readonly Dictionary<string, int> unsaved = new Dictionary<string, int>();
        /// <summary>
        /// Checked when Flush runs, not when SetInt runs. Pending values set before
        /// EnableEncryption are therefore stored encrypted too.
        /// </summary>
        private static bool encrypted;

        public static void EnableEncryption()
        {
            encrypted = true;
        }

        public static void Flush()
        {
            foreach (var pair in unsaved)
                PlayerPrefs.SetString(pair.Key, Encode(pair.Value));
            // Clearing after the loop, not inside it, avoids changing the dictionary while it is
            // being enumerated.
            unsaved.Clear();
            PlayerPrefs.Save();
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            // An unflushed value wins over the stored one, so a value reads back right after
            // SetInt.
            if (unsaved.TryGetValue(key, out value))
                return value;
            string stored = PlayerPrefs.GetString(key);
            // An empty or missing string gives the default. Stored text that is neither an integer
            // nor a marked cipher makes int.Parse throw.
            return string.IsNullOrEmpty(stored) ? defaultValue : Decode(stored);
        }

        public static void SetInt(string key, int value)
        {
            unsaved[key] = value;
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            // Any non-zero int reads as true. The default goes in as 1 or 0.
            return GetInt(key, defaultValue ? 1 : 0) != 0;
        }

        public static void SetBool(string key, bool value)
        {
            SetInt(key, value ? 1 : 0);
        }

        private static string Encode(int value)
        {
            string text = value.ToString();
            if (!encrypted)
                return text;
            using (var aes = Aes.Create())
            {
                aes.Key = Key();
                byte[] plain = Encoding.UTF8.GetBytes(text);
                // Aes.Create gives each instance a random IV, so the same value encrypts
                // differently on each Flush.
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                // The IV goes in front of the cipher text so Decode can recover it. For 42, the
                // two bytes "42" pad to one 16-byte block, which with the 16-byte IV gives 32
                // bytes, or 44 Base64 characters after the marker.
                return EncryptedMarker + Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
            }
        }

        private static int Decode(string stored)
        {
            if (stored.StartsWith(EncryptedMarker))
            {
                byte[] data = Convert.FromBase64String(stored.Substring(EncryptedMarker.Length));
                using (var aes = Aes.Create())
                {
                    aes.Key = Key();
                    // The first 16 bytes are the IV written by Encode. The rest is the cipher
                    // text.
                    aes.IV = data.Take(16).ToArray();
                    stored = Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 16, data.Length - 16));
                }
            }
            return int.Parse(stored);
        }

        private static byte[] Key()
        {
            // SHA-256 turns a password of any length into the 32-byte key that AES-256 uses. After
            // a password change, values encrypted earlier fail to decode.
            using (var sha = SHA256.Create())
                return sha.ComputeHash(Encoding.UTF8.GetBytes(EncryptionPassword));
        }
    }
}
