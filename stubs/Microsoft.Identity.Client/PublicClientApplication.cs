// Stand-in for Microsoft.Identity.Client (MSAL): the public client application, its builder and
// its sign-in calls (see StandInToken.cs for how sign-in works here and the token format).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.Identity.Client
{
    public interface IPublicClientApplication
    {
        Task<IEnumerable<IAccount>> GetAccountsAsync();

        AcquireTokenSilentParameterBuilder AcquireTokenSilent(IEnumerable<string> scopes, IAccount account);

        AcquireTokenInteractiveParameterBuilder AcquireTokenInteractive(IEnumerable<string> scopes);

        /// <summary>
        /// Signs the account out; null or an account not signed in changes nothing.
        /// </summary>
        Task RemoveAsync(IAccount account);
    }

    public class PublicClientApplicationBuilder
    {
        private readonly string _clientId;
        private string _iosKeychainSecurityGroup;
        private string _redirectUri;
        private string _tenantId;
        private Uri _authority;

        private PublicClientApplicationBuilder(string clientId)
        {
            _clientId = clientId;
        }

        public static PublicClientApplicationBuilder Create(string clientId)
        {
            if (string.IsNullOrEmpty(clientId))
                throw new ArgumentNullException(nameof(clientId));

            return new PublicClientApplicationBuilder(clientId);
        }

        /// <summary>
        /// The iOS keychain group that shares the token cache; kept, Android has none.
        /// </summary>
        public PublicClientApplicationBuilder WithIosKeychainSecurityGroup(string keychainSecurityGroup)
        {
            _iosKeychainSecurityGroup = keychainSecurityGroup;
            return this;
        }

        /// <summary>
        /// Where the sign-in page would return; kept, no page is shown here.
        /// </summary>
        public PublicClientApplicationBuilder WithRedirectUri(string redirectUri)
        {
            _redirectUri = redirectUri;
            return this;
        }

        public PublicClientApplicationBuilder WithTenantId(string tenantId)
        {
            _tenantId = tenantId;
            return this;
        }

        /// <summary>
        /// A malformed address fails here. Its first path segment is the tenant when no tenant id
        /// is given.
        /// </summary>
        public PublicClientApplicationBuilder WithAuthority(string authorityUri, bool validateAuthority)
        {
            _authority = new Uri(authorityUri, UriKind.Absolute);
            return this;
        }

        public IPublicClientApplication Build()
        {
            var tenant = _tenantId;
            if (string.IsNullOrEmpty(tenant))
                tenant = _authority?.Segments.Skip(1).FirstOrDefault()?.Trim('/');
            if (string.IsNullOrEmpty(tenant))
                tenant = "common";

            return new PublicClientApplication(_clientId, tenant);
        }
    }

    internal class PublicClientApplication : IPublicClientApplication
    {
        private readonly string _clientId;
        private readonly string _tenantId;

        public PublicClientApplication(string clientId, string tenantId)
        {
            _clientId = clientId;
            _tenantId = tenantId;
        }

        public Task<IEnumerable<IAccount>> GetAccountsAsync()
        {
            return Task.FromResult<IEnumerable<IAccount>>(AccountStore.Accounts(_clientId).Select(a => a.ToAccount()).ToList());
        }

        public AcquireTokenSilentParameterBuilder AcquireTokenSilent(IEnumerable<string> scopes, IAccount account)
        {
            return new AcquireTokenSilentParameterBuilder(this, account);
        }

        public AcquireTokenInteractiveParameterBuilder AcquireTokenInteractive(IEnumerable<string> scopes)
        {
            return new AcquireTokenInteractiveParameterBuilder(this);
        }

        public Task RemoveAsync(IAccount account)
        {
            if (account != null)
                AccountStore.Remove(_clientId, account.Username);

            return Task.CompletedTask;
        }

        /// <summary>
        /// The account's kept token while more than five minutes of it are left, else a new one.
        /// </summary>
        internal AuthenticationResult AcquireSilently(IAccount account)
        {
            if (account == null)
                throw new MsalUiRequiredException("user_null", "No account was given for a silent sign-in.");

            var stored = AccountStore.Find(_clientId, account.Username);
            if (stored == null)
                throw new MsalUiRequiredException("no_tokens_found", "The account " + account.Username + " is not signed in.");

            if (stored.ExpiresOn - DateTimeOffset.UtcNow <= TimeSpan.FromMinutes(5))
                stored = Issue(stored.Username);

            return new AuthenticationResult(stored.AccessToken, stored.ExpiresOn, stored.ToAccount());
        }

        /// <summary>
        /// Signs in the given user (the account's, else the login hint's, else the setting's) with
        /// a new token.
        /// </summary>
        internal AuthenticationResult AcquireInteractively(string username)
        {
            if (string.IsNullOrWhiteSpace(username))
                username = StandInSettings.SignInAccount;
            if (string.IsNullOrWhiteSpace(username))
                throw new MsalException("authentication_canceled", "No account to sign in: give a login hint or set " + StandInSettings.SignInAccountVariable + ".");

            var stored = Issue(username.Trim());
            return new AuthenticationResult(stored.AccessToken, stored.ExpiresOn, stored.ToAccount());
        }

        private StoredAccount Issue(string username)
        {
            // Whole seconds, so ExpiresOn is exactly the expiry the token carries.
            var expiresOn = DateTimeOffset.FromUnixTimeSeconds((DateTimeOffset.UtcNow + StandInToken.Lifetime).ToUnixTimeSeconds());
            var account = new StoredAccount
            {
                ClientId = _clientId,
                Username = username,
                HomeAccountIdentifier = AccountStore.ObjectIdFor(username) + "." + _tenantId,
                AccessToken = StandInToken.Create(username, expiresOn),
                ExpiresOn = expiresOn
            };

            AccountStore.Save(account);
            return account;
        }
    }

    public class AcquireTokenSilentParameterBuilder
    {
        private readonly PublicClientApplication _application;
        private readonly IAccount _account;

        internal AcquireTokenSilentParameterBuilder(PublicClientApplication application, IAccount account)
        {
            _application = application;
            _account = account;
        }

        /// <summary>
        /// Fails with MsalUiRequiredException when the account is null or not signed in.
        /// </summary>
        public Task<AuthenticationResult> ExecuteAsync()
        {
            return Task.Run(() => _application.AcquireSilently(_account));
        }
    }

    public class AcquireTokenInteractiveParameterBuilder
    {
        private readonly PublicClientApplication _application;
        private Prompt _prompt;
        private object _parent;
        private IAccount _account;
        private string _loginHint;

        internal AcquireTokenInteractiveParameterBuilder(PublicClientApplication application)
        {
            _application = application;
        }

        /// <summary>
        /// Kept; this sign-in never prompts.
        /// </summary>
        public AcquireTokenInteractiveParameterBuilder WithPrompt(Prompt prompt)
        {
            _prompt = prompt;
            return this;
        }

        /// <summary>
        /// The activity or window a sign-in page would show over; kept, none is shown.
        /// </summary>
        public AcquireTokenInteractiveParameterBuilder WithParentActivityOrWindow(object parent)
        {
            _parent = parent;
            return this;
        }

        public AcquireTokenInteractiveParameterBuilder WithAccount(IAccount account)
        {
            _account = account;
            return this;
        }

        public AcquireTokenInteractiveParameterBuilder WithLoginHint(string loginHint)
        {
            _loginHint = loginHint;
            return this;
        }

        /// <summary>
        /// Fails with MsalException "authentication_canceled" when no account, hint or setting
        /// names a user.
        /// </summary>
        public Task<AuthenticationResult> ExecuteAsync()
        {
            var username = _account?.Username ?? _loginHint;
            return Task.Run(() => _application.AcquireInteractively(username));
        }
    }
}
