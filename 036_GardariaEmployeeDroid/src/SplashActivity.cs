using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Gardaria.Employee.Droid
{
    /// <summary>
    /// The app's launcher: opens <see cref="MvxFormsApplicationActivity"/>, handing on the intent
    /// it was started with (its action, data and extras), and closes, so going back from the app
    /// does not come back here.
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
                intent.SetAction(Intent.Action);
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
