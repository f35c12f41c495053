using Gardaria.Employee.Services.IServices;
using Xamarin.Essentials;

namespace Gardaria.Employee.Droid.Services
{
    /// <summary>
    /// The view shown at the moment is the activity in the foreground (the parent the sign-in
    /// window opens over).
    /// </summary>
    public class CurrentViewService : ICurrentViewService
    {
        public object GetCurrentView()
        {
            return Platform.CurrentActivity;
        }
    }
}
