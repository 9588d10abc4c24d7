using System;
using System.Security.Cryptography;
using System.Text;

namespace CymeZa
{
    /// <summary>
    /// Encrypts the coverage code. As in PDFConvertor.EncryptFile, the UTF-16 bytes of the key
    /// serve as both key and IV, so the key must be 8, 12 or 16 characters long.
    /// </summary>
    public class CEncryption
    {
        private string klucz = "Kq7#zP2m";

        /// <summary>
        /// The result is Base64, plain ASCII, because GetHash reads it with Encoding.ASCII and the
        /// user copies it from the window.
        /// </summary>
        public string Encrypt(string text)
        {
            UnicodeEncoding UE = new UnicodeEncoding();
            byte[] key = UE.GetBytes(klucz);

            RijndaelManaged RMCrypto = new RijndaelManaged();
            ICryptoTransform encryptor = RMCrypto.CreateEncryptor(key, key);
            byte[] data = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
        }
    }
}
