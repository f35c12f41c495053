// Stand-in for the Android host (Mono.Android): Android.App.Application — the app's process-wide
// context. The first application made (or a plain one, when the host program makes none) is
// Application.Context; activities and services run in it.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        private static readonly object ContextLock = new object();
        private static Application _current;
        private static bool _currentIsDefault;

        private readonly List<IActivityLifecycleCallbacks> _callbacks = new List<IActivityLifecycleCallbacks>();

        public Application() : base(null)
        {
            Attach();
        }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Attach();
        }

        /// <summary>
        /// The application's context: the app's Application once it is made.
        /// </summary>
        public static Context Context
        {
            get
            {
                lock (ContextLock)
                {
                    if (_current == null)
                    {
                        _current = new Application();
                        _currentIsDefault = true;
                    }

                    return _current;
                }
            }
        }

        public override Context ApplicationContext => this;

        private void Attach()
        {
            AttachBaseContext(new HostContext(this));
            lock (ContextLock)
            {
                if (_current == null || _currentIsDefault)
                {
                    _current = this;
                    _currentIsDefault = false;
                }
            }
        }

        /// <summary>
        /// Called once as the app starts, before any activity; the base reads the app's
        /// resource table.
        /// </summary>
        public virtual void OnCreate()
        {
            _ = Resources.Table.PackageName;
        }

        /// <summary>
        /// Called when the host ends the app; the base finishes the app's activities.
        /// </summary>
        public virtual void OnTerminate()
        {
            ActivityHost.FinishAll();
        }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            lock (_callbacks)
            {
                _callbacks.Add(callback);
            }
        }

        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            lock (_callbacks)
            {
                _callbacks.Remove(callback);
            }
        }

        internal void Dispatch(Action<IActivityLifecycleCallbacks> call)
        {
            IActivityLifecycleCallbacks[] callbacks;
            lock (_callbacks)
            {
                callbacks = _callbacks.ToArray();
            }

            foreach (var callback in callbacks)
            {
                call(callback);
            }
        }

        public interface IActivityLifecycleCallbacks : IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);

            void OnActivityStarted(Activity activity);

            void OnActivityResumed(Activity activity);

            void OnActivityPaused(Activity activity);

            void OnActivityStopped(Activity activity);

            void OnActivitySaveInstanceState(Activity activity, Bundle outState);

            void OnActivityDestroyed(Activity activity);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ApplicationAttribute : Attribute
    {
    }
}
