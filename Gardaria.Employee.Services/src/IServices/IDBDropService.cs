/*
 * Declares one asynchronous call that resets the local database tables.
 */
using System.Threading.Tasks;

namespace Gardaria.Employee.Services.IServices
{
    public interface IDBDropService
    {
        Task ResetDBTables();
    }
}
