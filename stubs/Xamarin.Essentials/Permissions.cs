// Stand-in for Xamarin.Essentials: Permissions. This machine has no permission prompt: a request
// is answered Granted unless the GARDARIA_DENIED_PERMISSIONS setting lists the permission, and the
// answer is kept for the process, as a device keeps it.
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Permissions
    {
        private static readonly ConcurrentDictionary<string, PermissionStatus> _answers = new ConcurrentDictionary<string, PermissionStatus>();

        /// <summary>
        /// A permission, named by its class (e.g. "CalendarWrite").
        /// </summary>
        public abstract class BasePermission
        {
            /// <summary>
            /// The kept answer; Denied before the permission was ever requested, as on Android.
            /// </summary>
            public Task<PermissionStatus> CheckStatusAsync()
            {
                return Task.FromResult(_answers.TryGetValue(Name, out var status) ? status : PermissionStatus.Denied);
            }

            public Task<PermissionStatus> RequestAsync()
            {
                var status = StandInSettings.IsPermissionDenied(Name) ? PermissionStatus.Denied : PermissionStatus.Granted;
                _answers[Name] = status;
                return Task.FromResult(status);
            }

            private string Name => GetType().Name;
        }

        public class CalendarRead : BasePermission
        {
        }

        public class CalendarWrite : BasePermission
        {
        }

        public class Camera : BasePermission
        {
        }

        public class Photos : BasePermission
        {
        }

        public class StorageRead : BasePermission
        {
        }

        public class StorageWrite : BasePermission
        {
        }
    }

    public enum PermissionStatus
    {
        Unknown = 0,
        Denied = 1,
        Granted = 3
    }
}
