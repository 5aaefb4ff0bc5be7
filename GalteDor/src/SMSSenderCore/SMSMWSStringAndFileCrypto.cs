using System;
using System.Security.Cryptography;
using System.Text;

namespace SMSSenderCore.Utilities
{
    /// <summary>
    /// Encrypts the stored SMTP passwords: AES with a key and IV derived from the caller's key
    /// string, the result as Base64. An empty text stays empty, so a server without a password
    /// needs no key.
    /// </summary>
    public static class SMSMWSStringAndFileCrypto
    {
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("BulkSMSFromPC.Settings");

        private static SymmetricAlgorithm CreateAes(string key)
        {
            Aes aes = Aes.Create();
            Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(key, Salt, 1000);
            aes.Key = derive.GetBytes(32);
            aes.IV = derive.GetBytes(16);
            return aes;
        }

        public static string Encrypt(string plainText, string key)
        {
            if (string.IsNullOrEmpty(plainText))
                return "";
            using (SymmetricAlgorithm aes = CreateAes(key))
            using (ICryptoTransform enc = aes.CreateEncryptor())
            {
                byte[] data = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(enc.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>Throws FormatException or CryptographicException on text not made by Encrypt with this key.</summary>
        public static string Decrypt(string cipherText, string key)
        {
            if (string.IsNullOrEmpty(cipherText))
                return "";
            using (SymmetricAlgorithm aes = CreateAes(key))
            using (ICryptoTransform dec = aes.CreateDecryptor())
            {
                byte[] data = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
