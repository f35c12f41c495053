// Stand-in for Xamarin.Essentials: Platform, the Android-only part. It names the Android host's
// types (Activity, Context, Bundle, Permission), so it is not built into Xamarin.Essentials.dll:
// the Android host stand-in compiles this file into its own assembly (same namespace).
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        private static readonly Dictionary<string, Permission> _grantResults = new Dictionary<string, Permission>();

        /// <summary>
        /// The activity last handed to Init.
        /// </summary>
        public static Activity CurrentActivity { get; private set; }

        /// <summary>
        /// The application's context, reached through the current activity.
        /// </summary>
        public static Context AppContext => CurrentActivity?.ApplicationContext;

        /// <summary>
        /// The last answer Android gave for each permission name, as passed to
        /// OnRequestPermissionsResult.
        /// </summary>
        public static IReadOnlyDictionary<string, Permission> GrantResults
        {
            get
            {
                lock (_grantResults)
                    return new Dictionary<string, Permission>(_grantResults);
            }
        }

        public static void Init(Activity activity, Bundle bundle)
        {
            CurrentActivity = activity;
        }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            lock (_grantResults)
            {
                for (var i = 0; i < permissions.Length && i < grantResults.Length; i++)
                    _grantResults[permissions[i]] = grantResults[i];
            }
        }
    }
}
