/*
 * Contract for an asynchronous logout attempt with no result.
 */
using System.Threading.Tasks;

namespace Gardaria.Employee.BL.IManagement
{
	public interface IManagementLogout
	{
		Task TryLogoutAsync();
	}
}
