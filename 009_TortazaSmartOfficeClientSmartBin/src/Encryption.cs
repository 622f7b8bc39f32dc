/*
 * Encrypts and decrypts strings with Rijndael in CBC mode and passes the ciphertext around as
 * Base64 text. Each call derives a 32-byte key from the fixed key string with PasswordDeriveBytes,
 * using SHA1, two iterations and the reversed key string as salt, and pairs it with the fixed IV
 * string. Output from Encrypt can therefore be read by Decrypt only while these constants stay the
 * same. NotesMail uses this class to keep the Notes password in the registry.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Tortaza.SmartOffice.Client.SmartBinderNotesLib
{
	public class Encryption
	{
		private string	_HashAlgorithm	= "SHA1";
		private int		_KeySize		= 256;
		private int		_Iteration		= 2;
		public const string ENCRYPTDECRYPT_KEY = "REPLACE_WITH_KEY";
		/// <summary>
		/// Used as the IV in both directions; with the default 128-bit block size its UTF-8
		/// encoding must be exactly 16 bytes, or CreateEncryptor and CreateDecryptor throw.
		/// </summary>
		private const string _InitVector = "REPLACE-WITH-IV!";

		public string Encrypt(string pData)
		{
			string sRetVal = string.Empty;

			try
			{
				byte[]	initVectorBytes		= System.Text.Encoding.UTF8.GetBytes(_InitVector);
				byte[]	keyBytes			= System.Text.Encoding.UTF8.GetBytes(ENCRYPTDECRYPT_KEY);
				byte[]	saltValueBytes		= System.Text.Encoding.UTF8.GetBytes(ReverseString(ENCRYPTDECRYPT_KEY));
				byte[]	DataToBeEncryptd	= System.Text.Encoding.UTF8.GetBytes(pData);

				byte[]	EncryptedData;

				// A fresh instance per call matters because repeated GetBytes calls continue the
				// derived stream, so reusing one instance would give Encrypt and Decrypt different
				// keys. _KeySize / 8 = 256 / 8 = 32 bytes, an AES-256 key.
				PasswordDeriveBytes	oPasswordDeriveBytes	= new PasswordDeriveBytes(keyBytes, saltValueBytes, _HashAlgorithm, _Iteration);
				byte[]				DerivedPassword			= oPasswordDeriveBytes.GetBytes(_KeySize / 8);

				RijndaelManaged		oRijndaelManaged		= new RijndaelManaged();
				oRijndaelManaged.Mode						= CipherMode.CBC;

				ICryptoTransform	oICryptoTransform		= oRijndaelManaged.CreateEncryptor(DerivedPassword, initVectorBytes);

				MemoryStream		oMemoryStream			= new MemoryStream();
				CryptoStream		oCryptoStream			= new CryptoStream(oMemoryStream, oICryptoTransform, CryptoStreamMode.Write);

				oCryptoStream.Write(DataToBeEncryptd, 0, DataToBeEncryptd.Length);
				// Writes the final padded block; without it the last block never reaches the
				// MemoryStream. With the default PKCS7 padding a 5-byte input becomes one 16-byte
				// block, which is 24 Base64 characters.
				oCryptoStream.FlushFinalBlock();

				EncryptedData				= oMemoryStream.ToArray();
				oMemoryStream.Close();
				oCryptoStream.Close();

				sRetVal						= Convert.ToBase64String(EncryptedData);
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return sRetVal;
		}

		public string Decrypt(string pData)
		{
			string sRetVal = string.Empty;

			try
			{
				byte[]	initVectorBytes		= System.Text.Encoding.UTF8.GetBytes(_InitVector);
				byte[]	keyBytes			= System.Text.Encoding.UTF8.GetBytes(ENCRYPTDECRYPT_KEY);
				byte[]	saltValueBytes		= System.Text.Encoding.UTF8.GetBytes(ReverseString(ENCRYPTDECRYPT_KEY));
				byte[]	DataToBeDecrypted	= Convert.FromBase64String(pData);
				// Padding makes the ciphertext at least as long as the plaintext, so this buffer
				// is large enough; only the DecryptedByteCount bytes that Read reports are turned
				// into the string.
				byte[]	plainTextBytes		= new byte[DataToBeDecrypted.Length];

				PasswordDeriveBytes	oPasswordDeriveBytes	= new PasswordDeriveBytes(keyBytes, saltValueBytes, _HashAlgorithm, _Iteration);
				byte[]				DerivedPassword			= oPasswordDeriveBytes.GetBytes(_KeySize / 8);

				RijndaelManaged		oRijndaelManaged		= new RijndaelManaged();
				oRijndaelManaged.Mode						= CipherMode.CBC;

				ICryptoTransform	oICryptoTransform		= oRijndaelManaged.CreateDecryptor(DerivedPassword, initVectorBytes);

				MemoryStream		oMemoryStream			= new MemoryStream(DataToBeDecrypted);
				CryptoStream		oCryptoStream			= new CryptoStream(oMemoryStream, oICryptoTransform, CryptoStreamMode.Read);

				int DecryptedByteCount						= oCryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);

				oMemoryStream.Close();
				oCryptoStream.Close();

				sRetVal						= Encoding.UTF8.GetString(plainTextBytes, 0, DecryptedByteCount);
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return sRetVal;
		}

		/// <summary>
		/// Reverses the characters, so "abc" gives "cba"; if any exception occurs, such as from a
		/// null argument, it returns an empty string.
		/// </summary>
		private string ReverseString(string str)
		{
			string sRetVal = string.Empty;

			try
			{
				char[] t = str.ToCharArray();
				Array.Reverse(t);
				sRetVal = new string(t);
			}
			catch (Exception)
			{
			}

			return sRetVal;
		}
	}
}
