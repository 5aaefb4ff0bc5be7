using System;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GalteDor
{
    /// <summary>
    /// Writes a DataSet (schema and rows) to an AES-encrypted XML file and reads it back. The key
    /// comes from the two constructor strings, so a file is readable only with the same two.
    /// </summary>
    public class SMSMWSCryptoXML
    {
        private byte[] key;

        public SMSMWSCryptoXML(string codeName, string password)
        {
            byte[] salt;
            using (SHA256 sha = SHA256.Create())
            {
                salt = sha.ComputeHash(Encoding.UTF8.GetBytes(codeName));
            }
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(password, salt, 10000))
            {
                key = derive.GetBytes(32);
            }
        }

        /// <summary>
        /// The file holds a random IV followed by the encrypted XML.
        /// </summary>
        public void WriteEncryptedXML(DataSet dataSet, string fileName)
        {
            using (Aes aes = Aes.Create())
            using (FileStream file = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                aes.Key = key;
                aes.GenerateIV();
                file.Write(aes.IV, 0, aes.IV.Length);
                using (CryptoStream crypto = new CryptoStream(file, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    dataSet.WriteXml(crypto, XmlWriteMode.WriteSchema);
                }
            }
        }

        /// <summary>
        /// Throws when the file is missing, damaged or was written with other constructor strings.
        /// </summary>
        public DataSet ReadEncryptedXML(string fileName)
        {
            using (Aes aes = Aes.Create())
            using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                if (file.Read(iv, 0, iv.Length) != iv.Length)
                    throw new CryptographicException("The file is too short.");
                aes.Key = key;
                aes.IV = iv;
                using (CryptoStream crypto = new CryptoStream(file, aes.CreateDecryptor(), CryptoStreamMode.Read))
                {
                    DataSet dataSet = new DataSet();
                    dataSet.ReadXml(crypto, XmlReadMode.ReadSchema);
                    return dataSet;
                }
            }
        }
    }
}
