// Stand-in for Xamarin.Essentials: AppInfo, describing the running app from its entry assembly.
using System;
using System.Reflection;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        /// <summary>
        /// The app's identity on this machine: the entry assembly's name.
        /// </summary>
        internal static string PackageName => EntryAssembly.GetName().Name;

        internal static string VersionString
        {
            get
            {
                var assembly = EntryAssembly;
                var informational = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
                if (!string.IsNullOrEmpty(informational))
                {
                    var metadata = informational.IndexOf('+');
                    return metadata < 0 ? informational : informational.Substring(0, metadata);
                }

                return assembly.GetName().Version?.ToString();
            }
        }

        /// <summary>
        /// Opens the app's settings page. As on Android, that is a launch of the
        /// "package:&lt;name&gt;" address, which the Launcher records.
        /// </summary>
        public static void ShowSettingsUI()
        {
            Launcher.Record(new Uri("package:" + PackageName));
        }

        /// <summary>
        /// The process's entry assembly, or this library when a host gives none.
        /// </summary>
        private static Assembly EntryAssembly => Assembly.GetEntryAssembly() ?? typeof(AppInfo).Assembly;
    }
}
