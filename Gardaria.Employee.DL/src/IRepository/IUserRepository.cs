/*
 * Stores employee users. In UserRepository, Get passes the username as the primary key, and
 * GetCurrentUserAsync returns the first stored user.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel.Users;

namespace Gardaria.Employee.DL.IRepository
{
    public interface IUserRepository
    {
        Task<EmployeeUser> Get(string username);
        Task<List<EmployeeUser>> GetAll();
        Task InsertOrUpdate(EmployeeUser user);
        Task RemoveAll();
        Task<EmployeeUser> GetCurrentUserAsync();
    }
}
