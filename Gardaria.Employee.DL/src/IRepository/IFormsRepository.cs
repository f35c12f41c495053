/*
 * Stores form results found by form name: fetch one, upsert, remove one, or clear all.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel.Forms;

namespace Gardaria.Employee.DL.IRepository
{
    public interface IFormsRepository
    {
        Task<FormResults> Get(string formName);
        Task InsertOrUpdate(FormResults formResults);
        Task Remove(FormResults formResults);
        Task RemoveAll();
    }
}
