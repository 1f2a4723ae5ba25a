/*
 * Builds a random password of the requested length from lowercase letters and digits, drawing four
 * cryptographic random bytes per character and reducing them modulo the 36-character alphabet; a
 * length of zero or less returns an empty string.
 */
using UnityEngine;
using UnityEngine.UI;

public class PasswordGenerator : Singleton<PasswordGenerator>
{
    string availableCharacters = "abcdefghijklmnopqrstuvwxyz0123456789";

    public string GetPassword(int stringLength)
    {
        string pass = string.Empty;
        using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
        {
            byte[] buffer = new byte[4];
            for (int i = 0; i < stringLength; i++)
            {
                rng.GetBytes(buffer);
                uint value = System.BitConverter.ToUInt32(buffer, 0);
                pass += availableCharacters[(int)(value % (uint)availableCharacters.Length)];
            }
        }

        return pass;

    }
}
