/*
 * Downloads the remote settings, stores them locally and compares their per-platform version with
 * the running app's version. CheckVersionAsync goes through DownloadSettingsAsync, which converts
 * and persists the response, so each version check also refreshes the stored record that GetAsync
 * later reads back. The other methods pass straight through ApiCaller and return remote
 * configuration without storing it.
 */
using MvvmCross;
using System;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Entities;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Converter.IDtoConverter;
using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.BL.Management
{
    public class ManagementSettings : ManagementEmployeeBase, IManagementSettings
    {
        private readonly ISettingsConverter _settingsConverter;
        private readonly ISettingsRepository _settingsRepository;
        public ManagementSettings()
        {
            _settingsRepository = Mvx.IoCProvider.Resolve<ISettingsRepository>();
            _settingsConverter = Mvx.IoCProvider.Resolve<ISettingsConverter>();
        }

        public async Task<Platform> CheckVersionAsync(string platform, string actualVersion)
        {
            try
            {
                var result = await DownloadSettingsAsync();
                // The platform match is an exact, case-sensitive comparison with "iOS", so any
                // other value, including "ios", selects the Android entry.
                var serverValue = platform.Equals("iOS") ? Version.Parse(result.IOS.Code) : Version.Parse(result.Android.Code);
                var actual = Version.Parse(actualVersion);
                // The platform entry is returned only when the server version is strictly newer.
                // For example, server 2.1.0 against installed 2.0.5 returns it, but 2.1.0 against
                // 2.1.0 returns null.
                return serverValue > actual ? (platform.Equals("iOS") ? result.IOS : result.Android) : null;
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing settings object or a version string that
                // Version.Parse rejects, goes to ProcessException, and the method then returns
                // null.
                await ProcessException(ex);
            }
            return null;
        }
        public async Task<Settings> DownloadSettingsAsync()
        {
            // When offline this returns null and leaves the stored settings untouched, while a
            // null API response throws instead of being stored.
            if (ConnectionService.IsConnected())
            {
                var settings = await _employeeApiHandler.GetSettingsAsync().ConfigureAwait(false);
                if (settings == null)
                    throw new ArgumentNullException("SettingsDto response", "The response of the GetSettings is null");
                var configuration = _settingsConverter.GetSettingsFromDTO(settings);
                await _settingsRepository.InsertOrUpdate(configuration);
                return configuration;
            }
            return null;
        }
        public async Task<Settings> GetAsync()
        {
            // Takes every stored settings record and returns the one with the latest
            // LastUpdateUtc, or null when nothing is stored.
            return (await _settingsRepository.Get()).OrderBy(s => s.LastUpdateUtc).LastOrDefault();
        }
        public async Task<ResponseRemoteConfigForm> GetCaixaBankGuaranteesFormConfigurationAsync()
        {
            // The result of ApiCaller is returned unchanged, and unlike DownloadSettingsAsync,
            // nothing is saved locally.
            return await ApiCaller.ExecuteAsync(async (token) =>
            {
                return await _employeeApiHandler.GetCaixaBankGuaranteesFormConfigurationAsync();
            });
        }
        public async Task<ResponseRemoteConfigHtmlVariables> GetCaixaBankGuaranteesHtmlVariablesConfigurationAsync()
        {
            return await ApiCaller.ExecuteAsync(async (token) =>
            {
                return await _employeeApiHandler.GetCaixaBankGuaranteesHtmlConfigurationConfigurationAsync();
            });
        }
        public async Task<ResponseModulesConfig> GetModulesConfigurationAsync()
        {
            return await ApiCaller.ExecuteAsync(async (token) =>
            {
                return await _employeeApiHandler.GetModulesConfigurationAsync();
            });
        }
        public async Task<ResponseRemoteConfigHtmlVariables> GetUniformityOrderHtmlVariablesConfigurationAsync()
        {
            return await ApiCaller.ExecuteAsync(async (token) =>
            {
                return await _employeeApiHandler.GetUniformityOrderHtmlVariablesConfigurationAsync();
            });
        }
    }
}
