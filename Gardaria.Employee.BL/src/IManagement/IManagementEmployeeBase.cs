using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel.Users;

namespace Gardaria.Employee.BL.IManagement
{
	/// <summary>
	/// What every employee management class offers besides its own calls: the user signed in on
	/// this device, read from the local database.
	/// </summary>
	public interface IManagementEmployeeBase
	{
		Task<EmployeeUser> GetUserAsync();
	}
}
