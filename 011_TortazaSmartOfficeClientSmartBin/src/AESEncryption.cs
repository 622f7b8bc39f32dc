/*
 * Encrypts and decrypts strings with AES, using a key and IV held in SecureString fields that the
 * constructor sets, and carries ciphertext as uppercase hex text. Encrypt pads the text with
 * spaces to a multiple of 16 bytes, writes it through a CryptoStream into memory and hex-encodes
 * the result with bytesToHex. Decrypt turns the hex back into bytes with hexToBytes, decrypts them
 * the same way and trims the padding. Both methods log any exception and return an empty string
 * instead of throwing.
 */
using System;
using System.Security;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    class AESEncryption
    {
        private SecureString AES_KEY = new SecureString();
        private SecureString AES_IV = new SecureString();

        public AESEncryption()
        {
            AES_KEY = Converter.StringToSecureString("PLACEHOLDER_KEY_");
            AES_IV = Converter.StringToSecureString("PLACEHOLDER_IV__");
        }

        public string Encrypt(string pData)
        {
            string encrypted = string.Empty;

            try
            {
                //create instance of AES
                AesManaged aes = new AesManaged();
                aes.Key = UTF8Encoding.Default.GetBytes(Converter.SecureStringToString(AES_KEY));
                aes.IV = UTF8Encoding.Default.GetBytes(Converter.SecureStringToString(AES_IV));
                // With padding set to None, the input must already be a whole number of 16-byte
                // blocks, so the text is padded by hand before it is written.
                aes.Padding = PaddingMode.None;

                //required stream and encryption objects
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write);
                byte[] raw = UTF8Encoding.Default.GetBytes(pData);
                // The number of spaces is 16 minus the remainder of the byte length, so between 1
                // and 16 are always added. For example, 5 bytes get 11 spaces, making 16, and 16
                // bytes get a full 16 spaces, making 32.
                byte[] data = UTF8Encoding.Default.GetBytes(pData + new string(' ', 16 - raw.Length % 16));

                //encrypt data
                cs.Write(data, 0, data.Length);
                cs.FlushFinalBlock();
                encrypted = bytesToHex(ms.ToArray());

                ms.Close();
                cs.Close();
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            //return
            return encrypted;
        }

        public string Decrypt(string pData)
        {
            string decrypted = string.Empty;

            try
            {
                //create instance of AES
                AesManaged aes = new AesManaged();
                aes.Key = UTF8Encoding.Default.GetBytes(Converter.SecureStringToString(AES_KEY));
                aes.IV = UTF8Encoding.Default.GetBytes(Converter.SecureStringToString(AES_IV));
                aes.Padding = PaddingMode.None;

                //required stream and decryption objects
                byte[] data = hexToBytes(pData);
                // hexToBytes returns null for short or malformed input, and in that case the
                // result stays an empty string.
                if (data != null)
                {
                    MemoryStream ms = new MemoryStream();
                    CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write);

                    //decrypt data
                    cs.Write(data, 0, data.Length);
                    cs.FlushFinalBlock();
                    // Trim strips the padding spaces, along with any whitespace that was at either
                    // end of the original text.
                    decrypted = UTF8Encoding.Default.GetString(ms.ToArray()).Trim();

                    ms.Close();
                    cs.Close();
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }

            //return
            return decrypted;
        }

        public static string PadString(string data)
        {
            char spacer = ' ';
            // This applies the same rule as Encrypt. For example, a length of 20 gives 12 spaces
            // and a padded length of 32; an exact multiple of 16 still gains a full 16 spaces.
            int space = 16 - data.Length % 16;
            return data.PadRight(data.Length + space, spacer);
        }

        /// <summary>
        /// convert bytes to hex
        /// </summary>
        /// <param name="byteData"></param>
        /// <returns></returns>
        private string bytesToHex(byte[] byteData)
        {
            StringBuilder sbHex = new StringBuilder();

            try
            {
                if (byteData == null)
                {
                    return sbHex.ToString();
                }

                for (int i = 0; i < byteData.Length; i++)
                {
                    // Values below 16 get a leading zero, so 0x0A becomes "0A" and not "A". Every
                    // byte then takes exactly two characters, which is what hexToBytes depends on.
                    if ((byteData[i] & 0xFF) < 16)
                    {
                        sbHex.Append("0");
                    }

                    sbHex.Append((byteData[i] & 0xFF).ToString("X"));
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
                sbHex.Clear();
            }

            return sbHex.ToString();
        }

        /// <summary>
        /// convert hex to bytes
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        private byte[] hexToBytes(string hexString)
        {
            byte[] data = null;

            try
            {
                // Fewer than two characters cannot hold a byte, so null is returned.
                if (string.IsNullOrEmpty(hexString) || hexString.Length < 2)
                {
                    return data;
                }

                int hexLength = hexString.Length;
                data = new byte[hexLength];

                // Halving drops any odd final character, so "0A1" yields the single byte 0x0A.
                hexLength /= 2;
                data = new byte[hexLength];

                for (int i = 0; i < hexLength; i++)
                {
                    // A non-hex pair makes Convert.ToInt64 throw, and the catch block then turns
                    // the whole result into null.
                    data[i] = (byte)Convert.ToInt64(hexString.Substring(i * 2, 2), 16);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
                data = null;
            }

            return data;
        }
    }
}
