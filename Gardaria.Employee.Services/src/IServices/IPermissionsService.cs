/*
 * Declares permission handling with Xamarin.Essentials: a check-then-request that returns the
 * PermissionStatus, and a request that returns a bool.
 */
using System.Threading.Tasks;
using static Xamarin.Essentials.Permissions;

namespace Gardaria.Employee.Services.IServices
{
    public interface IPermissionsService
    {
        Task<Xamarin.Essentials.PermissionStatus> CheckAndRequestPermissionAsync<T>(T permission) where T : BasePermission;

        Task<bool> RequestPermission(BasePermission permission);
    }
}
