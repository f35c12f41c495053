/*
 * Checks a Xamarin.Essentials permission and requests it only when not already granted, returning
 * the final status. RequestPermission reduces that to true only for Granted, so denied, restricted
 * or unknown all give false.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Services.IServices;
using Xamarin.Essentials;

namespace Gardaria.Employee.MVVM.Services
{
    public class PermissionService : IPermissionsService
    {
        public async Task<PermissionStatus> CheckAndRequestPermissionAsync<T>(T permission)
            where T : Permissions.BasePermission
        {
            var status = await permission.CheckStatusAsync();

            if (status != PermissionStatus.Granted)
                status = await permission.RequestAsync();

            return status;
        }

        public async Task<bool> RequestPermission(Permissions.BasePermission permission)
        {
            return (await this.CheckAndRequestPermissionAsync(permission) == PermissionStatus.Granted);
        }
    }
}
