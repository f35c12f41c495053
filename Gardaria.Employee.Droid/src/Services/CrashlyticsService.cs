using System;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.Droid.Services
{
    /// <summary>
    /// Reports handled errors to Crashlytics as non-fatal crashes.
    /// </summary>
    public class CrashlyticsService : ICrashlyticsService
    {
        public void LogError(Exception exception)
        {
            if (exception == null)
            {
                return;
            }

            Crashlytics.Crashlytics.LogException(exception);
        }

        /// <summary>
        /// An error known only by its code, message and stack trace (e.g. from the back end) is
        /// logged with them and reported.
        /// </summary>
        public void LogError(int code, string message, string stackTrace)
        {
            Crashlytics.Crashlytics.Log($"Error {code}: {message}{Environment.NewLine}{stackTrace}");
            Crashlytics.Crashlytics.LogException(new Exception($"Error {code}: {message}"));
        }
    }
}
