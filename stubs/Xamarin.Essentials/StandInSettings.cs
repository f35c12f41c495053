// Stand-in for Xamarin.Essentials: the settings that tell the stand-in where this machine keeps
// the app's data and which file the device's pickers hand back.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Reads the stand-in's settings from environment variables on every use, so a caller can
    /// change them while the process runs.
    /// </summary>
    internal static class StandInSettings
    {
        /// <summary>
        /// Folder for the app's own files (preferences); a shared setting with the
        /// Microsoft.Identity.Client stand-in.
        /// </summary>
        public const string AppDataVariable = "GARDARIA_APP_DATA";

        /// <summary>
        /// File that a pick on this machine returns; unset means the user picked nothing.
        /// </summary>
        public const string PickFileVariable = "GARDARIA_PICK_FILE";

        /// <summary>
        /// Comma-separated permission names (e.g. "CalendarWrite,Camera") the user refuses.
        /// </summary>
        public const string DeniedPermissionsVariable = "GARDARIA_DENIED_PERMISSIONS";

        /// <summary>
        /// The setting's folder, else "Gardaria.Employee" in the user's local app-data folder;
        /// created when missing.
        /// </summary>
        public static string AppDataDirectory
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable(AppDataVariable);
                if (string.IsNullOrWhiteSpace(folder))
                {
                    var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    if (string.IsNullOrEmpty(localAppData))
                        localAppData = Path.GetTempPath();
                    folder = Path.Combine(localAppData, "Gardaria.Employee");
                }

                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>
        /// Full path of the file to hand back from a pick, or null when the setting is empty.
        /// </summary>
        public static string PickFile
        {
            get
            {
                var file = Environment.GetEnvironmentVariable(PickFileVariable);
                return string.IsNullOrWhiteSpace(file) ? null : Path.GetFullPath(file);
            }
        }

        public static bool IsPermissionDenied(string permissionName)
        {
            var denied = Environment.GetEnvironmentVariable(DeniedPermissionsVariable);
            if (string.IsNullOrWhiteSpace(denied))
                return false;

            foreach (var name in denied.Split(','))
            {
                if (string.Equals(name.Trim(), permissionName, StringComparison.OrdinalIgnoreCase))
                    return true;
            }

            return false;
        }
    }
}
