// Stand-in for CryptoPrefs (encrypted PlayerPrefs): values are stored AES-encrypted in PlayerPrefs under the same key.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class CryptoPrefs
{
    static readonly byte[] aesKey = SHA256.HashData(Encoding.UTF8.GetBytes("CryptoPrefs stand-in key"));

    public static string GetString(string key, string defaultValue)
    {
        string stored = PlayerPrefs.GetString(key, "");
        if (stored == "") return defaultValue;
        try
        {
            byte[] data = Convert.FromBase64String(stored);
            using (Aes aes = Aes.Create())
            {
                aes.Key = aesKey;
                return Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16)));
            }
        }
        catch (Exception) { return defaultValue; }   // not ours, or damaged
    }

    public static void SetString(string key, string value)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = aesKey;
            byte[] iv = RandomNumberGenerator.GetBytes(16);
            byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(value), iv);
            byte[] data = new byte[16 + cipher.Length];
            iv.CopyTo(data, 0);
            cipher.CopyTo(data, 16);
            PlayerPrefs.SetString(key, Convert.ToBase64String(data));
        }
    }
}
