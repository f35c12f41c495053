// Stand-in for MvvmCross (Android): the activity that shows the Forms application of the setup.
using Android.OS;
using MvvmCross.Forms.Core;
using MvvmCross.Platforms.Android.Core;
using Xamarin.Forms.Platform.Android;

namespace MvvmCross.Forms.Platforms.Android.Views
{
    /// <summary>
    /// On create: the setup is made and initialized (once per process), Xamarin.Forms is
    /// initialized with this activity, the setup's Forms application is loaded, and the app start
    /// runs (once per process), which shows the first view model's page.
    /// </summary>
    public class MvxFormsAppCompatActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            var singleton = MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext);
            singleton.EnsureInitialized();

            base.OnCreate(savedInstanceState);

            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(((MvxFormsSetup)singleton.Setup).FormsApplication);
            singleton.EnsureStarted(null);
        }
    }
}
