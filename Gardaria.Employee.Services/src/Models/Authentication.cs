/*
 * Holds an access token with its expiry and account, filled from an MSAL result or by JSON
 * deserialization, and reports expiry with a five-minute margin.
 */
using System;

#nullable enable

namespace Gardaria.Employee.Services.Models
{
    public class Authentication
    {
        private const int MinutesExtraToExpire = -5;

        public string? AccessToken { get; set; }
        public DateTimeOffset ExpiresOn { get; set; }
        public string? Username { get; set; }
        public string? AccountIdentifier { get; set; }

        public Authentication() { }
        public Authentication(Microsoft.Identity.Client.AuthenticationResult result)
        {

            AccessToken = result.AccessToken;
            ExpiresOn = result.ExpiresOn;
            Username = result.Account.Username;
            AccountIdentifier = result.Account.HomeAccountId.Identifier;
        }

        /// <summary>
        /// With ExpiresOn at 10:00, IsExpired turns true from 9:55 UTC onward.
        /// </summary>
        public bool IsExpired => ExpiresOn.AddMinutes(MinutesExtraToExpire) <= DateTimeOffset.UtcNow;
    }
}
