// Stand-in for Xamarin.Essentials: VersionTracking, reading the running app's version from its
// entry assembly.

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        /// <summary>
        /// The entry assembly's informational version without build metadata (e.g. "1.4.2" from
        /// "1.4.2+5f3c1a"), else its assembly version.
        /// </summary>
        public static string CurrentVersion => AppInfo.VersionString;
    }
}
