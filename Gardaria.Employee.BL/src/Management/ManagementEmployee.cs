/*
 * Bank-guarantee calls to the employee API: each call goes through ApiCaller, which supplies the
 * token passed into the lambda, and any result is handed back as it arrives.
 */
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Api.Contracts;
using Gardaria.Employee.Api.Entities.Request;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.BL.Management
{
	public class ManagementEmployee : ManagementEmployeeBase, IManagementEmployee
	{
		public async Task<ResponseBankGuarantee[]> GetBankGuarantees(string email)
		{
			return await ApiCaller.ExecuteAsync(
				async token => await _employeeApiHandler.GetBankGuaranteesAsync(token, email));
		}

		public async Task<ResponseBankGuaranteMaxAmount> GetMaxAmountForBankGuarantee(string email)
		{
			return await ApiCaller.ExecuteAsync(
				async token => await _employeeApiHandler.GetMaxAmountForBankGuaranteeAsync(token, email));
		}

		public async Task SaveBankGuaranteeForm(BankGuaranteeFormRequest bankGuaranteeForm)
		{
			await ApiCaller.ExecuteAsync(
				async token =>
				{
					// No response is returned; success is only the absence of an exception from
					// ApiCaller.
					await _employeeApiHandler.SaveBankGuaranteeFormAsync(token, bankGuaranteeForm);
				});
		}
	}
}
