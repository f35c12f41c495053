/*
 * Contract for storing FormResults looked up by form name, with single and bulk removal.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel.Forms;

namespace Gardaria.Employee.BL.IManagement
{
	public interface IManagementForms
	{
		Task<FormResults> GetAsync(string formName);
		Task Save(FormResults formResults);
		Task Remove(FormResults formResults);
		Task RemoveAll();
	}
}
