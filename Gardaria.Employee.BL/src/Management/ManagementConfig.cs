/*
 * Reads, saves and clears the stored Configuration through the config repository, including its
 * child records.
 */
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.DL.IRepository;

namespace Gardaria.Employee.BL.Management
{
	public class ManagementConfig : IManagementConfig
	{
		private readonly IConfigRepository _configRepository;

		public ManagementConfig()
		{
			_configRepository = Mvx.IoCProvider.Resolve<IConfigRepository>();
		}

		public async Task Delete()
		{
			await _configRepository.DeleteAllAsync();
		}

		public async Task<Configuration> GetConfig()
		{
			var lstConfig = await _configRepository.GetAllWithChildrenAsync();
			// Only the first stored configuration is used; an empty store gives null.
			return lstConfig.FirstOrDefault();
		}

		public async Task SaveConfig(Configuration config)
		{
			// Inserts a new configuration or updates the existing one, children included.
			await _configRepository.InsertOrUpdateWithChildrenAsync(config);
		}
	}
}
