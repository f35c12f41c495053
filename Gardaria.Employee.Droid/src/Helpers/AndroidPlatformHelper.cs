using Gardaria.Employee.Forms.Helpers;

namespace Gardaria.Employee.Droid.Helpers
{
    /// <summary>
    /// The platform helper of Android: the density is the device display's, read on each use.
    /// </summary>
    public class AndroidPlatformHelper : PlatformHelper
    {
        public override double Density => Android.App.Application.Context.Resources.DisplayMetrics.Density;
    }
}
