/*
 * Signs the user in against Azure AD through MSAL and keeps the latest token as JSON in app
 * preferences. The constructor builds one public client application from the configured client id
 * and tenant, with a platform-specific redirect URI. RefreshOrGetAuthentication tries a silent
 * token first, falls back to an interactive one, and writes each success to the "Authentication"
 * preference that GetAuthentication reads back. RemoveCurrentToken and LogOut clear MSAL accounts
 * and that preference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Identity.Client;
using Gardaria.Employee.Services.IServices;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using IConfigurationService = Gardaria.Employee.Services.IServices.IConfigurationService;

#nullable enable

namespace Gardaria.Employee.Services.Models
{
    public class AzureAuthService : IAzureAuthService
    {
        private IPublicClientApplication _pca;
        private readonly string AppId = "com.gardaria.people";

        private readonly string ClientID;
        private readonly List<string> MainScopes;
        private readonly string RedirectUri;
        private readonly ICurrentViewService _currentViewService;
        private readonly IConfigurationService _configuraton;
        public AzureAuthService(IConfigurationService configuraton, ICurrentViewService currentViewService)
        {
            _currentViewService = currentViewService;
            _configuraton = configuraton;


            // The single requested scope is a custom API scope under the app's own client id.
            MainScopes = new List<string> { $"api://{_configuraton.Config.AzureClientId}/gardaria-people" };

            ClientID = _configuraton.Config.AzureClientId;

            // On platforms other than Android and iOS the redirect URI stays empty.
            string redirectUri = string.Empty;

            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                redirectUri = $"msauth://{AppId}/SIGNATURE_HASH_PLACEHOLDER";
            }
            else if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                redirectUri = $"msauth.{AppId}://auth";
            }

            RedirectUri = redirectUri;


            // Tenant and authority both come from configuration; the true flag makes MSAL validate
            // the authority.
            _pca = PublicClientApplicationBuilder.Create(ClientID)
                .WithIosKeychainSecurityGroup(AppId)
                .WithRedirectUri(RedirectUri)
            .WithTenantId(_configuraton.Config.AzureTenant)
            .WithAuthority($"https://login.microsoftonline.com/{_configuraton.Config.AzureTenant}/", true)
            .Build();

        }

        /// <summary>
        /// Get or refresh new token
        /// </summary>
        public async Task<Authentication?> RefreshOrGetAuthentication(string withLogin = null)
        {
            var accounts = await _pca.GetAccountsAsync();

            // Without withLogin the first cached account is used; otherwise it is the cached
            // account whose Username equals withLogin lowercased. firstAccount is null when no
            // account matches.
            var firstAccount = withLogin == null ? accounts.FirstOrDefault() : accounts.FirstOrDefault(a => a.Username == withLogin.ToLower());

            try
            {
                // Silent acquisition works from the MSAL cache. MSAL throws
                // MsalUiRequiredException when user interaction is needed, which leads to the
                // interactive branch.
                var result = new Authentication(await _pca.AcquireTokenSilent(MainScopes, firstAccount)
                    .ExecuteAsync());
                Xamarin.Essentials.Preferences.Set("Authentication", JsonConvert.SerializeObject(result));
                return result;
            }
            catch (MsalUiRequiredException)
            {
                try
                {
                    // The interactive flow is parented to the current view; an account found in
                    // the cache takes priority over the login hint.
                    var acquire = _pca.AcquireTokenInteractive(MainScopes)
                           .WithPrompt(Prompt.NoPrompt).WithParentActivityOrWindow(_currentViewService.GetCurrentView());
                    if (firstAccount != null)
                    {
                        acquire.WithAccount(firstAccount);
                    }
                    else if (withLogin != null)
                    {
                        acquire.WithLoginHint(withLogin);
                    }


                    var interactiveAuthentication = new Authentication(await acquire
                        .ExecuteAsync());
                    Xamarin.Essentials.Preferences.Set("Authentication", JsonConvert.SerializeObject(interactiveAuthentication));
                    return interactiveAuthentication;
                }
                catch (Exception)
                {
                    // Any failure of the interactive attempt, including cancellation, is reported
                    // as null rather than thrown.
                    return null;
                }

            }
            catch (Exception)
            {
                // Other failures of the silent attempt also return null, without trying
                // interactively.
                return null;
            }
        }

        public Authentication? GetAuthentication()
        {
            // Reads the last stored token without contacting MSAL, so the result may already be
            // expired; callers can check IsExpired.
            var json = Xamarin.Essentials.Preferences.Get("Authentication", null);

            if (json == null) {
                return null;
            }


            return JsonConvert.DeserializeObject<Authentication>(json);
        }

        /// <summary>
        /// Unlike LogOut, removes every cached account before clearing the stored token.
        /// </summary>
        public async Task RemoveCurrentToken()
        {
            var accounts = await _pca.GetAccountsAsync();

            foreach (var account in accounts)
            {
                await _pca.RemoveAsync(account);
            }

            Xamarin.Essentials.Preferences.Remove("Authentication");
        }

        /// <summary>
        /// Removes the cached token from Preferences; with no accounts, RemoveAsync gets null.
        /// </summary>
        public async Task<bool> LogOut()
        {
            var accounts = await _pca.GetAccountsAsync();

            var firstAccount = accounts.FirstOrDefault();

            await _pca.RemoveAsync(firstAccount);

            Xamarin.Essentials.Preferences.Remove("Authentication");

            return true;
        }
    }
}
