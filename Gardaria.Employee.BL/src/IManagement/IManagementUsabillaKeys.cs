/*
 * Contract for storing UsabillaKey entries by name, with single and bulk removal.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel.Usabilla;

namespace Gardaria.Employee.BL.IManagement
{
	public interface IManagementUsabillaKeys
	{
		Task<UsabillaKey> GetAsync(string name);
		Task Save(UsabillaKey usabillaKey);
		Task Remove(UsabillaKey usabillaKey);
		Task RemoveAll();
	}
}
