// Replacement for the SampleClassLibrary plug-in's UnityUtility: the encryption of the game's server protocol
// (AES from System.Security.Cryptography, Base64 text). The game server stand-in reads and writes with it too.
// It is declared in the global namespace because most callers have no `using SampleClassLibrary`; the namespace
// below keeps the two files that import it building.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace SampleClassLibrary { }

public static class UnityUtility
{
    static readonly byte[] Key = SHA256.HashData(Encoding.UTF8.GetBytes("smokehead-protocol"));

    public static string EncryptData(this string data)
    {
        using (var aes = Aes.Create())
        {
            aes.Key = Key;
            aes.GenerateIV();
            var plain = Encoding.UTF8.GetBytes(data ?? "");
            var cipher = aes.EncryptCbc(plain, aes.IV);
            var all = new byte[aes.IV.Length + cipher.Length];
            aes.IV.CopyTo(all, 0);
            cipher.CopyTo(all, aes.IV.Length);
            return Convert.ToBase64String(all);
        }
    }

    public static string EncryptData(float data) { return EncryptData(data.ToString(CultureInfo.InvariantCulture)); }
    public static string EncryptData(int data) { return EncryptData(data.ToString(CultureInfo.InvariantCulture)); }

    public static string DecryptData(string data)
    {
        var all = Convert.FromBase64String(data ?? "");
        using (var aes = Aes.Create())
        {
            aes.Key = Key;
            var iv = new byte[16];
            Array.Copy(all, iv, 16);
            var plain = aes.DecryptCbc(new ReadOnlySpan<byte>(all, 16, all.Length - 16), iv);
            return Encoding.UTF8.GetString(plain);
        }
    }
}
