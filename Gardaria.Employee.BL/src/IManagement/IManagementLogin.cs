/*
 * Contract for logging in by email, closing the session, and subscribing to or unsubscribing from
 * notifications with no result returned.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using Gardaria.Employee.Entities.DataModel.Users;

namespace Gardaria.Employee.BL.IManagement
{
	public interface IManagementLogin
	{
		Task<OperationResult<EmployeeUser>> LoginAsync(string mail);
		void TryPeopleNotificationsUnsubscribe();
		void TryPeopleNotificationsSubscribe();
		Task<OperationResult<bool>> CloseSessionAsync();
	}
}
