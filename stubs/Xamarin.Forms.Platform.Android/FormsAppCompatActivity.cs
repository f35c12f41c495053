// Stand-in for the Android host (Xamarin.Forms.Platform.Android): the activity that hosts a Xamarin.Forms application.
// It keeps the loaded application current, shows its pages through the platform, tells it
// when the app starts, sleeps and resumes, as the activity's lifecycle runs, hands it the
// app links (view intents with a link) the activity is started or given, and gives its pages
// the back key.
using System;
using Android.Content;
using Android.Runtime;
using AndroidX.AppCompat.App;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AppCompatActivity
    {
        private Application _application;
        private Platform _platform;
        private bool _started;
        private bool _sleeping;

        public FormsAppCompatActivity()
        {
        }

        protected FormsAppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The layout of the toolbar Forms pages show.
        /// </summary>
        public static int ToolbarResource { get; set; }

        /// <summary>
        /// Makes the application the current one and shows its pages in this activity; it starts
        /// when the activity starts (load it in OnCreate).
        /// </summary>
        protected void LoadApplication(Application application)
        {
            if (!Forms.IsInitialized)
            {
                throw new InvalidOperationException("Call Forms.Init (Activity, Bundle) before this");
            }

            _application = application ?? throw new ArgumentNullException(nameof(application));
            Xamarin.Forms.Application.SetCurrentApplication(application);
            _platform = new Platform(this, application);
            CheckForAppLink(Intent);
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            CheckForAppLink(intent);
        }

        private void CheckForAppLink(Intent intent)
        {
            if (_application != null && intent?.Action == Intent.ActionView && !string.IsNullOrWhiteSpace(intent.DataString))
            {
                _application.SendOnAppLinkRequestReceived(new Uri(intent.DataString));
            }
        }

        /// <summary>
        /// The back key goes to the application's pages first; when no page takes it, the
        /// activity finishes.
        /// </summary>
        public override void OnBackPressed()
        {
            if (_platform == null || !_platform.SendBackButtonPressed())
            {
                base.OnBackPressed();
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (_application != null && !_started)
            {
                _started = true;
                _application.SendStart();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (_application != null && _sleeping)
            {
                _sleeping = false;
                _application.SendResume();
            }
        }

        protected override void OnPause()
        {
            if (_application != null && _started && !_sleeping)
            {
                _sleeping = true;
                _application.SendSleep();
            }

            base.OnPause();
        }
    }
}
