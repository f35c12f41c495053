/*
 * Stores employee users through BaseRepository, with upserts serialized by its lock.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.Entities.DataModel.Users;

namespace Gardaria.Employee.DL.Repository
{
    public class UserRepository : BaseRepository<EmployeeUser>, IUserRepository
    {
        public Task InsertOrUpdate(EmployeeUser user)
        {
            return InsertOrUpdateWithChildrenAsync(user);
        }

        public Task RemoveAll()
        {
            return DeleteAllAsync();
        }

        public async Task<List<EmployeeUser>> GetAll()
        {
            return await GetAllWithChildrenAsync();
        }

        public Task<EmployeeUser> Get(string username)
        {
            // Passes the username as the primary key value, so a user is found only if that
            // username is its stored Id.
            return GetWithChildrenAsync(username);
        }

        public async Task<EmployeeUser> GetCurrentUserAsync()
        {
            var users = await GetAllWithChildrenAsync();
            // Returns the first row of an unordered read of all users, or null for an empty table.
            return users?.FirstOrDefault();
        }
    }
}
