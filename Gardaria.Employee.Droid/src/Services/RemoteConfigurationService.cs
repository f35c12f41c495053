/*
 * Wraps Firebase Remote Config. The constructor loads in-app defaults from an XML resource.
 * FetchAndActivateAsync fetches remote values when a connection is reported and then activates
 * them. GetAsync reads a key's string value and deserializes it from JSON into the requested type.
 */
using System;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.Services.IServices;
using Firebase.RemoteConfig;
using Newtonsoft.Json;

namespace Gardaria.Employee.Droid.Services
{
    public class RemoteConfigurationService : IRemoteConfigurationService
    {
        private readonly IConnectionService connectionService;
        public RemoteConfigurationService()
        {
            connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            FirebaseRemoteConfig.Instance.SetDefaultsAsync(Resource.Xml.remote_config_defaults);
        }

        public async Task FetchAndActivateAsync()
        {
            try
            {
                // FetchAsync takes this expiration in seconds, so values fetched within the last
                // hour can be served from cache.
                var cacheExpiration = 3600L;
                if (connectionService.IsConnected())
                {
                    await FirebaseRemoteConfig.Instance.FetchAsync(cacheExpiration);
                }
                // Activation runs even when offline, so previously fetched values can become
                // active. Any exception from the fetch or the activation is swallowed.
                FirebaseRemoteConfig.Instance.Activate();
            }
            catch
            {
                //Fail Silently
            }
        }

        public async Task<TInput> GetAsync<TInput>(string key)
        {
            var jsonStr = FirebaseRemoteConfig.Instance.GetString(key);
            return await Task.FromResult(JsonConvert.DeserializeObject<TInput>(jsonStr));
        }
    }
}
