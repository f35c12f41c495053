/*
 * Finishes the activity Xamarin.Essentials reports as current; Finish closes that activity, not
 * the process.
 */
using Android.App;
using Gardaria.Employee.Services.IServices;
using Xamarin.Essentials;

namespace Gardaria.Employee.Droid.Services
{
    public class CloseApplicationService : ICloseApplicationService
    {
        public void CloseApp()
        {
            Activity activity = Platform.CurrentActivity;
            activity.Finish();
        }
    }
}
