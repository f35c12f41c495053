/*
 * Keeps one locally stored employee user in step with the API. Each fetch method calls the API
 * through ApiCaller and carries over the part of the record the other endpoint supplies from the
 * stored user. It then wipes the repository, inserts the fresh user and pushes it to local
 * settings and tracking.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross;
using WelsaLin.CrossCutting.ComponentModel;
using Gardaria.Employee.Api.Contracts;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Entities.DataModel.Users;

namespace Gardaria.Employee.BL.Management
{
    public class ManagementUser : ManagementBase, IManagementUser
    {
        private readonly IEmployeeApiHandler _employeeApiHandler;
        protected readonly IApiCaller ApiCaller;
        public ManagementUser()
        {
            ApiCaller = Mvx.IoCProvider.Resolve<IApiCaller>();
            _employeeApiHandler = Mvx.IoCProvider.Resolve<IEmployeeApiHandler>();
        }

        public Task<EmployeeUser> GetAsync(string username)
        {
            return UserRepository.Get(username);
        }
        public async Task<OperationResult<EmployeeUser>> GetUserStaffData()
        {
            var user = await ApiCaller.ExecuteAsync(token =>
            {
                return _employeeApiHandler.GetUserStaffDataAsync(token);
            });
            // A failed call returns the result untouched, so the stored user stays as it was.
            if (!user.IsSuccess)
                return user;

            var currentUser = await GetAsync();
            if (currentUser != null)
            {
                // Crew data is copied from the stored user, and the staff timestamp is set only
                // when such a user exists.
                user.Data.CrewData = currentUser.CrewData;
                user.Data.StaffData.LastUpdateUtc = System.DateTime.UtcNow;
            }

            // All stored users are removed before the insert, so the repository ends up holding
            // only this user.
            await Remove();
            await UserRepository.InsertOrUpdate(user.Data);
            SaveInLocalSettings(user.Data);
            TrackUserProperties(user.Data);
            return user;
        }
        public async Task<OperationResult<EmployeeUser>> GetFromApiAsync()
        {
            var user = await ApiCaller.ExecuteAsync(async (token) =>
            {
                return await _employeeApiHandler.GetUserAsync(token);
            });
            if (!user.IsSuccess)
                return user;

            var currentUser = await GetAsync();
            if (currentUser != null)
            {
                // This mirrors GetUserStaffData, but here the staff data is kept from the stored
                // user and the sync time is stamped.
                user.Data.StaffData = currentUser.StaffData;
                user.Data.LastSyncUtcDateTime = System.DateTime.UtcNow;
            }

            await Remove();
            await UserRepository.InsertOrUpdate(user.Data);
            SaveInLocalSettings(user.Data);
            TrackUserProperties(user.Data);
            return user;
        }
        public Task Save(EmployeeUser user)
        {
            return UserRepository.InsertOrUpdate(user);
        }
        public Task Remove()
        {
            return UserRepository.RemoveAll();
        }
        public Task<List<EmployeeUser>> GetAll()
        {
            return UserRepository.GetAll();
        }

        public async Task<EmployeeUser> GetAsync()
        {
            try
            {
                // Any repository exception is swallowed and returned as null, so a read failure
                // looks the same as having no user.
                return await UserRepository.GetCurrentUserAsync();
            }
            catch
            {
                return null;
            }
        }
    }
}
