// SecurePlayerPrefs asset: ints kept in PlayerPrefs, encrypted with a password.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class SecurePlayerPrefs
{
    public static void SetInt(string key, int value, string password)
    {
        byte[] plain = Encoding.UTF8.GetBytes(key + "|" + value);
        using (Aes aes = Create(key, password))
            PlayerPrefs.SetString(key, Convert.ToBase64String(aes.EncryptCbc(plain, aes.IV)));
    }

    public static int GetInt(string key, int defaultValue, string password)
    {
        string stored = PlayerPrefs.GetString(key);
        if (string.IsNullOrEmpty(stored))
            return defaultValue;
        try
        {
            using (Aes aes = Create(key, password))
            {
                string plain = Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(stored), aes.IV));
                int value;
                if (plain.StartsWith(key + "|") && int.TryParse(plain.Substring(key.Length + 1), out value))
                    return value;
            }
        }
        catch (FormatException)
        {
        }
        catch (CryptographicException)
        {
        }
        return defaultValue;
    }

    static Aes Create(string key, string password)
    {
        Aes aes = Aes.Create();
        aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(password));
        aes.IV = MD5.HashData(Encoding.UTF8.GetBytes(key));
        return aes;
    }
}
