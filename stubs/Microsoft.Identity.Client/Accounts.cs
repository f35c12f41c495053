// Stand-in for Microsoft.Identity.Client (MSAL): accounts, their ids, and the file that keeps the
// signed-in accounts with their last token (see StandInToken.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace Microsoft.Identity.Client
{
    public interface IAccount
    {
        /// <summary>
        /// The user's sign-in name, as it was signed in.
        /// </summary>
        string Username { get; }

        AccountId HomeAccountId { get; }
    }

    public class AccountId
    {
        public AccountId(string identifier)
        {
            Identifier = identifier;
        }

        /// <summary>
        /// "&lt;object id&gt;.&lt;tenant id&gt;".
        /// </summary>
        public string Identifier { get; }
    }

    internal class Account : IAccount
    {
        public Account(string username, string identifier)
        {
            Username = username;
            HomeAccountId = new AccountId(identifier);
        }

        public string Username { get; }

        public AccountId HomeAccountId { get; }
    }

    /// <summary>
    /// The signed-in accounts of every app, in msal-accounts.json in the app's data folder.
    /// Usernames match case-insensitively, as sign-in names do.
    /// </summary>
    internal static class AccountStore
    {
        private const string FileName = "msal-accounts.json";
        private static readonly object _lock = new object();

        public static List<StoredAccount> Accounts(string clientId)
        {
            lock (_lock)
                return Load().Where(a => a.ClientId == clientId).ToList();
        }

        public static StoredAccount Find(string clientId, string username)
        {
            lock (_lock)
                return Load().FirstOrDefault(a => a.ClientId == clientId && SameUser(a.Username, username));
        }

        /// <summary>
        /// Adds the account, or replaces the one of the same user.
        /// </summary>
        public static void Save(StoredAccount account)
        {
            lock (_lock)
            {
                var accounts = Load();
                accounts.RemoveAll(a => a.ClientId == account.ClientId && SameUser(a.Username, account.Username));
                accounts.Add(account);
                Write(accounts);
            }
        }

        public static void Remove(string clientId, string username)
        {
            lock (_lock)
            {
                var accounts = Load();
                if (accounts.RemoveAll(a => a.ClientId == clientId && SameUser(a.Username, username)) > 0)
                    Write(accounts);
            }
        }

        /// <summary>
        /// The same user gets the same object id every time: a GUID made from the first 16 bytes
        /// of the SHA-256 of the lowercased username.
        /// </summary>
        public static string ObjectIdFor(string username)
        {
            using (var sha = SHA256.Create())
                return new Guid(sha.ComputeHash(Encoding.UTF8.GetBytes(username.ToLowerInvariant())).Take(16).ToArray()).ToString();
        }

        private static bool SameUser(string left, string right) => string.Equals(left, right, StringComparison.OrdinalIgnoreCase);

        private static List<StoredAccount> Load()
        {
            var path = FilePath;
            if (!File.Exists(path))
                return new List<StoredAccount>();

            return JsonConvert.DeserializeObject<List<StoredAccount>>(File.ReadAllText(path)) ?? new List<StoredAccount>();
        }

        private static void Write(List<StoredAccount> accounts)
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(accounts, Formatting.Indented));
        }

        private static string FilePath => Path.Combine(StandInSettings.AppDataDirectory, FileName);
    }

    /// <summary>
    /// One signed-in account of one app, with the token it was last issued.
    /// </summary>
    internal class StoredAccount
    {
        public string ClientId { get; set; }

        public string Username { get; set; }

        public string HomeAccountIdentifier { get; set; }

        public string AccessToken { get; set; }

        public DateTimeOffset ExpiresOn { get; set; }

        public IAccount ToAccount() => new Account(Username, HomeAccountIdentifier);
    }
}
