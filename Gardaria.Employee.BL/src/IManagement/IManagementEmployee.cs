/*
 * Contract for an employee's bank guarantees, keyed by email: fetching the maximum amount,
 * fetching existing guarantees, and submitting a guarantee form.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Api.Entities.Request;
using Gardaria.Employee.Api.Entities.Response;

namespace Gardaria.Employee.BL.IManagement
{
	public interface IManagementEmployee
	{
		Task<ResponseBankGuaranteMaxAmount> GetMaxAmountForBankGuarantee(
			string email);
		Task<ResponseBankGuarantee[]> GetBankGuarantees(string email);
		Task SaveBankGuaranteeForm(BankGuaranteeFormRequest bankGuaranteeForm);
	}
}
