// Stand-in for Microsoft.Identity.Client (MSAL): the settings the stand-in reads (see
// StandInToken.cs for the whole picture).
using System;
using System.IO;

namespace Microsoft.Identity.Client
{
    /// <summary>
    /// Reads the settings from environment variables on every use.
    /// </summary>
    internal static class StandInSettings
    {
        /// <summary>
        /// Folder for the app's own files; shared with the Xamarin.Essentials stand-in.
        /// </summary>
        public const string AppDataVariable = "GARDARIA_APP_DATA";

        /// <summary>
        /// Account an interactive sign-in signs in when it has neither account nor login hint.
        /// </summary>
        public const string SignInAccountVariable = "GARDARIA_SIGNIN_ACCOUNT";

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

        public static string SignInAccount
        {
            get
            {
                var account = Environment.GetEnvironmentVariable(SignInAccountVariable);
                return string.IsNullOrWhiteSpace(account) ? null : account.Trim();
            }
        }
    }
}
