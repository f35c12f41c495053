using System.Threading.Tasks;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.BL.IManagement
{
	/// <summary>
	/// Contract for app settings: downloading or getting Settings, a version check for a platform,
	/// and fetching the remote module, form and HTML-variable configurations.
	/// </summary>
	public interface IManagementSettings
	{
		Task<Settings> DownloadSettingsAsync();
		Task<Settings> GetAsync();
		Task<Platform> CheckVersionAsync(string platform, string actualVersion);
		
		Task<ResponseModulesConfig> GetModulesConfigurationAsync();
		Task<ResponseRemoteConfigForm> GetCaixaBankGuaranteesFormConfigurationAsync();
		Task<ResponseRemoteConfigHtmlVariables> GetCaixaBankGuaranteesHtmlVariablesConfigurationAsync();
		Task<ResponseRemoteConfigHtmlVariables> GetUniformityOrderHtmlVariablesConfigurationAsync();
	}
}
