using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib.Cryptography
{
    /// <summary>
    /// Rijndael (CBC) cipher keyed by EncryptionKey, as SmartBinderNotesLib's Encryption but with
    /// a key chosen per call: the side asking for the login credential picks a random key, the
    /// side handing it out encrypts with that key, and the asking side decrypts. Key and IV are
    /// derived from EncryptionKey with its reverse as salt. Text is Base64.
    /// </summary>
    public class Encryption
    {
        private string _HashAlgorithm = "SHA1";
        private int _KeySize = 256;
        private int _Iteration = 2;

        public string EncryptionKey { get; set; }

        public string Encrypt(string pData)
        {
            string sRetVal = string.Empty;
            try
            {
                byte[] DataToBeEncrypted = Encoding.UTF8.GetBytes(pData);
                using (RijndaelManaged oRijndaelManaged = CreateCipher())
                using (ICryptoTransform oICryptoTransform = oRijndaelManaged.CreateEncryptor())
                using (MemoryStream oMemoryStream = new MemoryStream())
                using (CryptoStream oCryptoStream = new CryptoStream(oMemoryStream, oICryptoTransform, CryptoStreamMode.Write))
                {
                    oCryptoStream.Write(DataToBeEncrypted, 0, DataToBeEncrypted.Length);
                    oCryptoStream.FlushFinalBlock();
                    sRetVal = Convert.ToBase64String(oMemoryStream.ToArray());
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return sRetVal;
        }

        /// <summary>
        /// Empty when the text was not encrypted with the same key.
        /// </summary>
        public string Decrypt(string pData)
        {
            string sRetVal = string.Empty;
            try
            {
                byte[] DataToBeDecrypted = Convert.FromBase64String(pData);
                using (RijndaelManaged oRijndaelManaged = CreateCipher())
                using (ICryptoTransform oICryptoTransform = oRijndaelManaged.CreateDecryptor())
                using (MemoryStream oMemoryStream = new MemoryStream())
                using (CryptoStream oCryptoStream = new CryptoStream(oMemoryStream, oICryptoTransform, CryptoStreamMode.Write))
                {
                    oCryptoStream.Write(DataToBeDecrypted, 0, DataToBeDecrypted.Length);
                    oCryptoStream.FlushFinalBlock();
                    sRetVal = Encoding.UTF8.GetString(oMemoryStream.ToArray());
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return sRetVal;
        }

        private RijndaelManaged CreateCipher()
        {
            if (string.IsNullOrEmpty(EncryptionKey))
            {
                throw new InvalidOperationException("EncryptionKey is not set.");
            }
            byte[] keyBytes = Encoding.UTF8.GetBytes(EncryptionKey);
            char[] reversed = EncryptionKey.ToCharArray();
            Array.Reverse(reversed);
            byte[] saltValueBytes = Encoding.UTF8.GetBytes(new string(reversed));

            PasswordDeriveBytes oPasswordDeriveBytes = new PasswordDeriveBytes(keyBytes, saltValueBytes, _HashAlgorithm, _Iteration);
            RijndaelManaged oRijndaelManaged = new RijndaelManaged();
            oRijndaelManaged.Mode = CipherMode.CBC;
            oRijndaelManaged.Key = oPasswordDeriveBytes.GetBytes(_KeySize / 8);
            oRijndaelManaged.IV = oPasswordDeriveBytes.GetBytes(16);
            return oRijndaelManaged;
        }
    }
}
