/*
 * Adds the ApiCaller and its own employee API handler to ManagementBase; subclasses make their API
 * calls through both.
 */
using MvvmCross;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Api.Contracts;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.BL.Management
{
	public class ManagementEmployeeBase : ManagementBase, IManagementEmployeeBase
	{
		protected readonly IApiCaller ApiCaller;
		protected readonly IEmployeeApiHandler _employeeApiHandler;

		public ManagementEmployeeBase()
		{
			_employeeApiHandler = Mvx.IoCProvider.Resolve<IEmployeeApiHandler>();
			ApiCaller = Mvx.IoCProvider.Resolve<IApiCaller>();
		}
	}
}
