// Stand-in for MvvmCross (Android): what the setup knows of the running Android application.
using Android.Content;

namespace MvvmCross.Platforms.Android
{
    public interface IMvxAndroidGlobals
    {
        /// <summary>The application's context, given to the setup when it was made.</summary>
        Context ApplicationContext { get; }
    }
}
