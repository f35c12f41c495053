/*
 * Declares fetching and activating remote configuration, then reading typed values by key.
 */
using System.Threading.Tasks;

namespace Gardaria.Employee.Services.IServices
{
    public interface IRemoteConfigurationService
    {
        Task FetchAndActivateAsync();

        Task<TInput> GetAsync<TInput>(string key);
    }
}
