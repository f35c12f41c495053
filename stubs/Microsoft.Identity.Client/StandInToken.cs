// Stand-in for Microsoft.Identity.Client (MSAL): the sign-in service (Azure AD) and the device
// browser cannot be had, so this stand-in signs in the account named by the login hint (or, with
// no hint and no account, by the GARDARIA_SIGNIN_ACCOUNT setting) and keeps signed-in accounts in
// msal-accounts.json in the app's data folder (GARDARIA_APP_DATA, default "Gardaria.Employee" in
// the user's local app-data folder, the same folder as the Xamarin.Essentials stand-in), so they
// survive a restart until RemoveAsync removes them.
//
// Access token format (what the back-end stand-in accepts):
//
//     standin.<base64url(username)>.<expiry unix seconds>
//
// - "standin." is a fixed prefix;
// - base64url(username) is the account's username in UTF-8, Base64 with '+' -> '-', '/' -> '_'
//   and the '=' padding removed;
// - the expiry is the token's end as whole seconds since 1970-01-01T00:00:00Z (the same instant
//   as AuthenticationResult.ExpiresOn). A token lives one hour; a token past its expiry is refused.
//
// Example: "ana.garcia@gardaria.com", expiring 2024-03-21T10:00:00Z:
//     standin.YW5hLmdhcmNpYUBnYXJkYXJpYS5jb20.1711015200
using System;
using System.Text;

namespace Microsoft.Identity.Client
{
    /// <summary>
    /// Issues the stand-in's access tokens.
    /// </summary>
    internal static class StandInToken
    {
        public const string Prefix = "standin.";

        /// <summary>
        /// How long an issued token lives.
        /// </summary>
        public static readonly TimeSpan Lifetime = TimeSpan.FromHours(1);

        public static string Create(string username, DateTimeOffset expiresOn)
        {
            var encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(username))
                .TrimEnd('=')
                .Replace('+', '-')
                .Replace('/', '_');

            return Prefix + encoded + "." + expiresOn.ToUnixTimeSeconds();
        }
    }
}
