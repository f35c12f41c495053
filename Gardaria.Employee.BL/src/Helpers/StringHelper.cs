/*
 * AES string encryption whose key is derived from a password through PBKDF2, so one password
 * always rebuilds the same key. Encrypt uses a fresh random IV and returns
 * "base64(ciphertext);base64(IV)", and Decrypt splits that text at the first ';' to reverse the
 * steps. The one-argument overloads use the built-in _key and the two-argument ones use the
 * caller's key. Every failure returns null rather than throwing.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Gardaria.Employee.BL.Helpers
{
	public static class StringHelper
	{
		/// <summary>
		/// Password used by the overloads that take no key, so their output decrypts only through
		/// the no-key DecryptString or with this same password.
		/// </summary>
		private static readonly string _key = "ENCRYPTION_KEY_PLACEHOLDER";

		public static string EncryptString(string plainInput)
		{
			return Encrypt(plainInput, _key);
		}

		public static string EncryptString(string key, string plainInput)
		{
			return Encrypt(plainInput, key);
		}

		/// <summary>
		/// Extension method, so value.Encrypt(key) also works. Aes.Create supplies a random 16-byte
		/// IV, so equal inputs encrypt differently. Example: "abc" pads to one 16-byte block, which
		/// is 24 Base64 characters; adding ";" and the 24-character IV gives 49 characters in all.
		/// </summary>
		public static string Encrypt(this string clearValue, string encryptionKey)
		{
			try
			{
				using var aes = Aes.Create();

				aes.Key = CreateKey(encryptionKey);

				return Convert.ToBase64String(AesEncryptStringToBytes(clearValue, aes.Key, aes.IV))
				       + ";" + Convert.ToBase64String(aes.IV);
			}
			catch (Exception exception)
			{
				// Null or empty input throws in AesEncryptStringToBytes and ends up here too, so a
				// null result means either bad input or a crypto failure.
				Console.WriteLine(exception.StackTrace);
				return null;
			}
		}

		private static byte[] AesEncryptStringToBytes
			(string plainText, byte[] key, byte[] iv)
		{
			// Check arguments.
			if (plainText == null || plainText.Length <= 0)
			{
				throw new ArgumentNullException("plainText");
			}

			if (key == null || key.Length == 0)
			{
				throw new ArgumentNullException("key");
			}

			if (iv == null || iv.Length == 0)
			{
				throw new ArgumentNullException("iv");
			}

			byte[] encrypted;

			using var aesAlgorithm = Aes.Create();

			aesAlgorithm.Key = key;
			aesAlgorithm.IV = iv;

			// Create the streams used for encryption.
			using var msEncrypt = new MemoryStream();
			using (var encryptor = aesAlgorithm.CreateEncryptor())
			using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
			using (var swEncrypt = new StreamWriter(csEncrypt))
			{
				//Write all data to the stream.
				swEncrypt.Write(plainText);
			}

			// Read only after the using block has disposed the writer and the CryptoStream, which
			// is when the final padded block is written; ToArray still works on the closed
			// MemoryStream.
			encrypted = msEncrypt.ToArray();

			// Return the encrypted bytes from the memory stream.
			return encrypted;
		}

		/// <summary>
		/// PBKDF2 (HMAC-SHA1 in this Rfc2898DeriveBytes constructor) with a constant salt and 300
		/// iterations; the default 32 bytes select AES-256. Only the password varies, so Decrypt
		/// recreates the exact key Encrypt used.
		/// </summary>
		private static byte[] CreateKey(string password, int keyBytes = 32)
		{
			const int Iterations = 300;
			var keyGenerator = new Rfc2898DeriveBytes(password, Encoding.UTF8.GetBytes("SALT_PLACEHOLDER"), Iterations);
			return keyGenerator.GetBytes(keyBytes);
		}

		public static string DecryptString(string cipherText)
		{
			return Decrypt(cipherText, _key);
		}

		public static string DecryptString(string key, string cipherText)
		{
			return Decrypt(cipherText, key);
		}

		public static string Decrypt(this string encryptedValue, string encryptionKey)
		{
			try
			{
				// Base64 never contains ';', so the split is exact. With no ';' IndexOf returns
				// -1, the Substring on the next line throws, and the catch returns null.
				string iVvalue = encryptedValue.Substring(encryptedValue.IndexOf(';') + 1,
					encryptedValue.Length - encryptedValue.IndexOf(';') - 1);
				encryptedValue = encryptedValue.Substring(0, encryptedValue.IndexOf(';'));
				return AesDecryptStringFromBytes(Convert.FromBase64String(encryptedValue),
					CreateKey(encryptionKey), Convert.FromBase64String(iVvalue));
			}
			catch (Exception exception)
			{
				Console.WriteLine(exception.StackTrace);
				return null;
			}
		}

		private static string AesDecryptStringFromBytes(byte[] cipherText, byte[] key, byte[] iv)
		{
			// Check arguments.
			if (cipherText == null || cipherText.Length == 0)
			{
				throw new ArgumentNullException("cipherText");
			}

			if (key == null || key.Length == 0)
			{
				throw new ArgumentNullException("key");
			}

			if (iv == null || iv.Length == 0)
			{
				throw new ArgumentNullException("iv");
			}

			// Declare the string used to hold the decrypted text.
			string plaintext = null;

			using (var aesAlgorithm = Aes.Create())
			{
				aesAlgorithm.Key = key;
				aesAlgorithm.IV = iv;

				// Create the streams used for decryption.
				using var msDecrypt = new MemoryStream(cipherText);
				using (var decryptor = aesAlgorithm.CreateDecryptor())
				using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
				using (var srDecrypt = new StreamReader(csDecrypt))
				{
					// Read the decrypted bytes from the decrypting stream
					// and place them in a string.
					plaintext = srDecrypt.ReadToEnd();
				}
			}

			return plaintext;
		}
	}
}
