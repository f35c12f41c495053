// Stand-in for Microsoft.Identity.Client (MSAL): the result of a sign-in (see StandInToken.cs for
// the token format).
using System;

namespace Microsoft.Identity.Client
{
    public class AuthenticationResult
    {
        internal AuthenticationResult(string accessToken, DateTimeOffset expiresOn, IAccount account)
        {
            AccessToken = accessToken;
            ExpiresOn = expiresOn;
            Account = account;
        }

        public string AccessToken { get; }

        public DateTimeOffset ExpiresOn { get; }

        public IAccount Account { get; }
    }
}
