using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel.Users;
using WelsaLin.CrossCutting.ComponentModel;

namespace Gardaria.Employee.BL.IManagement
{
	/// <summary>
	/// Contract for EmployeeUser storage (save, get, list and remove) and for fetching the user or
	/// the staff data wrapped in OperationResult.
	/// </summary>
	public interface IManagementUser
	{
		Task Save(EmployeeUser user);
		Task<List<EmployeeUser>> GetAll();
		Task Remove();
		Task<OperationResult<EmployeeUser>> GetFromApiAsync();
		Task<EmployeeUser> GetAsync();
		Task<OperationResult<EmployeeUser>> GetUserStaffData();
	}
}
