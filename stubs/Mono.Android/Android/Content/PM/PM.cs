// Stand-in for the Android host (Mono.Android): Android.Content.PM — the app's package information
// and the activity options its [Activity] attributes name.
using System;

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3,
    }

    [Flags]
    public enum ApplicationInfoFlags
    {
        Debuggable = 2,
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        internal ApplicationInfo(string packageName, ApplicationInfoFlags flags)
        {
            PackageName = packageName;
            Flags = flags;
        }

        public string PackageName { get; }

        public ApplicationInfoFlags Flags { get; }
    }

    /// <summary>
    /// What is installed on the device: on this host, the app alone.
    /// </summary>
    public class PackageManager : Java.Lang.Object
    {
        private readonly Context _context;

        internal PackageManager(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// An intent that starts the package's launcher activity; null for a package that is not
        /// installed.
        /// </summary>
        public Intent GetLaunchIntentForPackage(string packageName)
        {
            if (packageName != _context.PackageName)
            {
                return null;
            }

            var launcher = App.ActivityHost.FindLauncher();
            return launcher == null ? null : new Intent(_context, launcher).SetAction(Intent.ActionMain).AddCategory(Intent.CategoryLauncher);
        }
    }
}
