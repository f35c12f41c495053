/*
 * Contract for an extra step run at login for an EmployeeUser, with success reported as an
 * OperationResult<bool>.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel.Users;
using WelsaLin.CrossCutting.ComponentModel;

namespace Gardaria.Employee.BL.IManagement
{
	public interface IManagementCustomActionLogin
	{
		Task<OperationResult<bool>> DoCustomActionOnLoginAsync(EmployeeUser user);
	}
}
