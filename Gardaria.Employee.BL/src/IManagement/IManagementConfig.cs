/*
 * Contract for reading, saving and deleting the stored Configuration.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.BL.IManagement
{
	public interface IManagementConfig
	{
		Task<Configuration> GetConfig();
		Task SaveConfig(Configuration config);
		Task Delete();
	}
}
