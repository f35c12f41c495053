/*
 * Hands out an access token, reusing the stored authentication until it is missing or expired.
 * Only then does it ask the auth service to refresh it or get a new one, and it serves one caller
 * at a time.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Logging;
using WelsaLin.CrossCutting.ComponentModel;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Models;

namespace Gardaria.Employee.BL.Management
{
    public class ManagementToken : ManagementBase, IManagementToken
    {
        /// <summary>
        /// The semaphore is static, so all instances share it, and with a count of 1 concurrent
        /// callers cannot check or refresh the token in parallel.
        /// </summary>
        private static readonly SemaphoreSlim TokenSemaphoreSlim = new SemaphoreSlim(1, 1);

        private readonly IAzureAuthService _authService;

        public ManagementToken(IAzureAuthService authService)
        {
            _authService = authService;
        }
        public async Task<string> GetTokenAsync(string withLogin = null)
        {
            Authentication auth = null;
            try
            {
                await TokenSemaphoreSlim.WaitAsync();
                auth = _authService.GetAuthentication();
                if (auth == null || auth.IsExpired)
                {
                    auth = await _authService.RefreshOrGetAuthentication(withLogin);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged instead of thrown, so the caller receives null.
                Log.Error(ex, ex.Message);
            }
            TokenSemaphoreSlim.Release();
            return auth?.AccessToken;
        }
        public Task RemoveCurrentTokenAsync()
        {
            return _authService.RemoveCurrentToken();
        }
    }
}
