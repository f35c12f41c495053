// Stand-in for the Android host (Mono.Android): Android.App.Activity — a screen of the app. The host
// makes an activity when one is started (StartActivity), runs its lifecycle (OnCreate, OnStart,
// OnResume; OnPause, OnStop, OnDestroy when another covers it or it finishes) and keeps the back
// stack. SetContentView inflates the layout into the activity's window.
using System;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1,
        FirstUser = 1,
    }

    public class Activity : ContextThemeWrapper
    {
        private Window _window;

        public Activity() : base(Application.Context, ThemeOf(null))
        {
        }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(Application.Context, ThemeOf(null))
        {
        }

        /// <summary>
        /// The intent the activity was started with (or last given in OnNewIntent).
        /// </summary>
        public Intent Intent { get; set; }

        public Application Application => (Application)ApplicationContext;

        public Window Window => _window ??= new Window(this);

        public IWindowManager WindowManager => (IWindowManager)GetSystemService(WindowService);

        public LayoutInflater LayoutInflater => LayoutInflater.From(this);

        public bool IsFinishing { get; internal set; }

        internal ActivityState State { get; set; }

        internal Activity Caller { get; set; }

        internal int RequestCode { get; set; } = -1;

        internal Result ResultCode { get; private set; } = Result.Canceled;

        internal Intent ResultData { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
            Application.Dispatch(callback => callback.OnActivityCreated(this, savedInstanceState));
        }

        protected virtual void OnStart()
        {
            Application.Dispatch(callback => callback.OnActivityStarted(this));
        }

        protected virtual void OnRestart()
        {
            Window.DecorView.Invalidate();
        }

        protected virtual void OnResume()
        {
            Application.Dispatch(callback => callback.OnActivityResumed(this));
        }

        protected virtual void OnPause()
        {
            Application.Dispatch(callback => callback.OnActivityPaused(this));
        }

        protected virtual void OnStop()
        {
            Application.Dispatch(callback => callback.OnActivityStopped(this));
        }

        protected virtual void OnDestroy()
        {
            Application.Dispatch(callback => callback.OnActivityDestroyed(this));
        }

        /// <summary>
        /// A new intent for a single-top activity already on top.
        /// </summary>
        protected virtual void OnNewIntent(Intent intent)
        {
            Intent = intent;
        }

        /// <summary>
        /// The result of an activity this one started with StartActivityForResult.
        /// </summary>
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            Window.DecorView.Invalidate();
        }

        /// <summary>
        /// The window gained or lost the focus; the host gives it to the activity on top.
        /// </summary>
        public virtual void OnWindowFocusChanged(bool hasFocus)
        {
            HasWindowFocus = hasFocus;
        }

        public bool HasWindowFocus { get; private set; }

        /// <summary>
        /// The back key: the base finishes the activity.
        /// </summary>
        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);

        public void SetContentView(View view) => Window.SetContentView(view);

        public T FindViewById<T>(int id) where T : View => (T)Window.FindViewById(id);

        public View FindViewById(int id) => Window.FindViewById(id);

        /// <summary>
        /// Runs the action at once on the main thread, else posts it there.
        /// </summary>
        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
            {
                action();
            }
            else
            {
                new Handler(Looper.MainLooper).Post(action);
            }
        }

        public override void StartActivity(Intent intent) => ActivityHost.Start(intent, this, -1);

        public void StartActivityForResult(Intent intent, int requestCode) => ActivityHost.Start(intent, this, requestCode);

        public void SetResult(Result resultCode) => SetResult(resultCode, null);

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        /// <summary>
        /// Ends the activity: it leaves the back stack and the one under it comes back.
        /// </summary>
        public virtual void Finish()
        {
            ActivityHost.Finish(this);
        }

        internal void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        internal void PerformStart() => OnStart();

        internal void PerformRestart() => OnRestart();

        internal void PerformResume() => OnResume();

        internal void PerformPause() => OnPause();

        internal void PerformStop() => OnStop();

        internal void PerformDestroy() => OnDestroy();

        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);

        internal void PerformWindowFocusChanged(bool hasFocus) => OnWindowFocusChanged(hasFocus);

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        /// <summary>
        /// The theme the class's [Activity(Theme = "@style/X")] names, or 0.
        /// </summary>
        internal static int ThemeOf(Type type)
        {
            var theme = type?.GetCustomAttribute<ActivityAttribute>()?.Theme;
            return theme == null ? 0 : Application.Context.Resources.Table.ResolveId(theme);
        }

        internal void ApplyDeclaredTheme()
        {
            var theme = ThemeOf(GetType());
            if (theme != 0 && ThemeResId == 0)
            {
                SetTheme(theme);
            }
        }
    }

    internal enum ActivityState
    {
        Initialized = 0,
        Created = 1,
        Started = 2,
        Resumed = 3,
        Paused = 4,
        Stopped = 5,
        Destroyed = 6,
    }

    /// <summary>
    /// What Android knows of an activity class: its label, theme, launch options and whether it
    /// starts the app.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public string Theme { get; set; }

        public bool MainLauncher { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }

        public SoftInput WindowSoftInputMode { get; set; }

        public LaunchMode LaunchMode { get; set; }
    }
}
