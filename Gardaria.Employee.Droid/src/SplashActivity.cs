using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Gardaria.Employee.Droid
{
    /// <summary>
    /// The app's launcher: opens <see cref="MvxFormsApplicationActivity"/>, handing on the data and
    /// extras of the intent it was started with (not the launcher's action: an action tells that
    /// activity a push was tapped), and closes, so going back from the app does not come back here.
    /// </summary>
    [Activity(Theme = "@style/MainTheme",
        Label = "Gardaria People", MainLauncher = true,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var intent = new Intent(this, typeof(MvxFormsApplicationActivity));
            if (Intent != null)
            {
                intent.SetData(Intent.Data);
                if (Intent.Extras != null)
                {
                    intent.PutExtras(Intent.Extras);
                }
            }

            StartActivity(intent);
            Finish();
        }
    }
}
