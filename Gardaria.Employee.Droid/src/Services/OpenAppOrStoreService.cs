/*
 * Launches another app on Android and falls back to a store link when it cannot. A package name is
 * opened through its launch intent; with isUrl the string is parsed as a URI and opened with a
 * view intent. When no activity is found, the method calls itself once with the store link as a
 * URL and no further fallback.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using Gardaria.Employee.Services.Services;
using WelsaLin.CrossCutting.ComponentModel;

namespace Gardaria.Employee.Droid.Services
{
    /// <summary>
    /// Open App Service for Android
    /// </summary>
    public class OpenAppOrStoreService : OpenAppOrStoreServiceBase
    {
        /// <summary>
        /// Method that launch app or store if no app installed
        /// </summary>
        public override async Task<OperationResult<bool>> OpenAppOrStoreAsync(string AppUrl, string storeLink = null, bool isUrl = false)
        {
            // Empty input reports success with false, which also ends the fallback when no store
            // link was given.
            if (string.IsNullOrEmpty(AppUrl))
            {
                return OperationResult<bool>.Success(false);
            }

            try
            {
                Intent intent = new Intent();
                if (isUrl)
                {
                    Android.Net.Uri uri = Android.Net.Uri.Parse(AppUrl);


                    intent = new Intent(Intent.ActionView, uri);
                    intent.AddFlags(ActivityFlags.NewTask);
                }
                else
                {
                    // Returns null when the package is not installed; the null is turned into
                    // ActivityNotFoundException below to reach the store fallback.
                    intent = Application.Context.PackageManager.GetLaunchIntentForPackage(AppUrl);
                }

                if (intent is not null)
                    Application.Context.StartActivity(intent);
                else
                    throw new ActivityNotFoundException();

                return OperationResult<bool>.Success(true);
            }
            catch (ActivityNotFoundException)
            {
                // The retry passes null as storeLink, so a second failure ends in the empty-input
                // branch and recursion goes only one level deep.
                return await OpenAppOrStoreAsync(storeLink, null, true);
            }
        }
    }
}
