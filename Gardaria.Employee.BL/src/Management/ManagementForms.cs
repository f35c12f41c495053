/*
 * Passes form results to the forms repository, looked up by form name.
 */
using MvvmCross;
using System;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.Entities.DataModel.Forms;

namespace Gardaria.Employee.BL.Management
{
	public class ManagementForms : ManagementBase, IManagementForms
	{
		protected readonly IFormsRepository FormsRepository;

		public ManagementForms()
		{
			FormsRepository = Mvx.IoCProvider.Resolve<IFormsRepository>();
		}
		public async Task<FormResults> GetAsync(string formName)
		{
			return await FormsRepository.Get(formName);
		}
		public Task Save(FormResults formResults)
		{
			// Inserts the results or overwrites an existing entry; the repository task is returned
			// without awaiting it here.
			return FormsRepository.InsertOrUpdate(formResults);
		}
		public Task Remove(FormResults formResults)
		{
			return FormsRepository.Remove(formResults);
		}
		public Task RemoveAll()
		{
			return FormsRepository.RemoveAll();
		}
	}
}
