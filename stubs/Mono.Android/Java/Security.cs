// Stand-in for the Android host (Mono.Android): java.security.MessageDigest over .NET's hash algorithms.
using System.Security.Cryptography;

namespace Java.Security
{
    public class NoSuchAlgorithmException : Java.Lang.Exception
    {
        public NoSuchAlgorithmException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Hashes the bytes it is given with the named algorithm (MD5, SHA-1, SHA-256, SHA-512).
    /// </summary>
    public class MessageDigest : Java.Lang.Object
    {
        private readonly IncrementalHash _hash;

        private MessageDigest(HashAlgorithmName algorithm)
        {
            _hash = IncrementalHash.CreateHash(algorithm);
        }

        public static MessageDigest GetInstance(string algorithm)
        {
            switch ((algorithm ?? string.Empty).ToUpperInvariant().Replace("-", string.Empty))
            {
                case "MD5":
                    return new MessageDigest(HashAlgorithmName.MD5);
                case "SHA1":
                    return new MessageDigest(HashAlgorithmName.SHA1);
                case "SHA256":
                    return new MessageDigest(HashAlgorithmName.SHA256);
                case "SHA512":
                    return new MessageDigest(HashAlgorithmName.SHA512);
                default:
                    throw new NoSuchAlgorithmException(algorithm + " MessageDigest not available");
            }
        }

        public void Update(byte[] input, int offset, int length)
        {
            _hash.AppendData(input, offset, length);
        }

        /// <summary>
        /// The hash of everything given so far; the digest starts over afterwards.
        /// </summary>
        public byte[] Digest()
        {
            return _hash.GetHashAndReset();
        }
    }
}
