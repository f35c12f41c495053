/*
 * Sets up process-wide services when the app process starts. Firebase is initialized first, and
 * then the application registers itself for the lifecycle events of every activity. It also turns
 * on the fast image renderer, sends managed exceptions to Crashlytics through Fabric and enables
 * Firebase performance collection. Every lifecycle callback returns at once, so registering adds
 * no behaviour of its own, and OnTerminate removes the registration after base teardown.
 */
using System;
using Android.App;
using Android.OS;
using Android.Content;
using Crashlytics;
using Firebase.Perf;
using FFImageLoading.Forms.Platform;
using Firebase;

namespace Gardaria.Employee.Droid
{
    [Application]
    public class MainApplication : Application, Application.IActivityLifecycleCallbacks
    {
        /// <summary>
        /// Xamarin.Android calls this handle-and-ownership constructor to wrap the instance that
        /// Java creates, so it must stay even though its body is empty.
        /// </summary>
        public MainApplication(IntPtr handle, Android.Runtime.JniHandleOwnership transer) : base(handle, transer)
        {
        }

        public override void OnCreate()
        {
            // Runs before base.OnCreate, so Firebase is ready before any other startup step in
            // this method.
            FirebaseApp.InitializeApp(Android.App.Application.Context);

            base.OnCreate();

            RegisterActivityLifecycleCallbacks(this);
            CachedImageRenderer.Init(enableFastRenderer: true);
            Crashlytics.Crashlytics.HandleManagedExceptions(true);

            var kit = new Crashlytics.Crashlytics();
            Fabric.Fabric.With(this, kit);
            FirebasePerformance.Instance.PerformanceCollectionEnabled = true;
        }

        public override void OnTerminate()
        {
            base.OnTerminate();
            UnregisterActivityLifecycleCallbacks(this);
        }

        #region Implementation of lifecycle

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            return;
        }

        public void OnActivityDestroyed(Activity activity)
        {
            return;
        }

        public void OnActivityPaused(Activity activity)
        {
            return;
        }

        public void OnActivityResumed(Activity activity)
        {
            return;
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
            return;
        }

        public void OnActivityStarted(Activity activity)
        {
            return;
        }

        public void OnActivityStopped(Activity activity)
        {
            return;
        }

        #endregion
    }
}
