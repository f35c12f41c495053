/*
 * Hashes data into hex strings: MD5 over a file stream as lowercase hex, and SHA-256 over a UTF-8
 * string with an optional appended salt as uppercase hex.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Gardaria.Employee.Services.Helpers
{
    public static class Cryptography
    {

        public static string GenerateMD5(FileStream fileStream)
        {
            using (MD5 md5 = MD5.Create())
            {
                // Reads from the stream's current position to its end.
                var hash = md5.ComputeHash(fileStream);
                return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();

            }
        }

        public static string GenerateSHA256(string chain, string salt = "")
        {

            // Null or empty input returns an empty string even when a salt is given.
            if (string.IsNullOrEmpty(chain))
            {
                return string.Empty;
            }

            using (SHA256Managed sha256 = new SHA256Managed())
            {
                byte[] hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(chain + salt));
                return BitConverter.ToString(hash).Replace("-", string.Empty);
            }
        }


    }
}
