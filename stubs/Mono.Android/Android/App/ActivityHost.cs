// Stand-in for the Android host (Mono.Android): the host's activity manager — it resolves an intent
// to an activity class, makes the activity, runs its lifecycle through Instrumentation and keeps the
// back stack; results go back to the activity that asked for them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;

namespace Android.App
{
    internal static class ActivityHost
    {
        private static readonly object Lock = new object();
        private static readonly List<Activity> BackStack = new List<Activity>();
        private static readonly Instrumentation Instrumentation = new Instrumentation();

        public static Activity Top
        {
            get
            {
                lock (Lock)
                {
                    return BackStack.LastOrDefault();
                }
            }
        }

        /// <summary>
        /// Starts the activity the intent names or that takes it: a single-top activity already
        /// on top gets the intent in OnNewIntent; otherwise a new one is made and resumed, and the
        /// one it covers is paused and stopped.
        /// </summary>
        public static Activity Start(Intent intent, Activity caller, int requestCode)
        {
            var type = Resolve(intent) ?? throw new ActivityNotFoundException("No Activity found to handle " + Describe(intent));
            lock (Lock)
            {
                var top = BackStack.LastOrDefault();
                var launchMode = type.GetCustomAttribute<ActivityAttribute>()?.LaunchMode ?? LaunchMode.Multiple;
                var singleTop = launchMode == LaunchMode.SingleTop || (intent.Flags & ActivityFlags.SingleTop) != 0;
                if (singleTop && top != null && top.GetType() == type && !top.IsFinishing)
                {
                    Instrumentation.CallActivityOnPause(top);
                    Instrumentation.CallActivityOnNewIntent(top, intent);
                    Instrumentation.CallActivityOnResume(top);
                    return top;
                }

                if (top != null && top.State == ActivityState.Resumed)
                {
                    top.PerformWindowFocusChanged(false);
                    Instrumentation.CallActivityOnPause(top);
                }

                var activity = Instrumentation.NewActivity(type, intent);
                activity.Caller = requestCode >= 0 ? caller : null;
                activity.RequestCode = requestCode;
                BackStack.Add(activity);
                MoveToResumed(activity);

                if (top != null && top.State == ActivityState.Paused)
                {
                    Instrumentation.CallActivityOnStop(top);
                }

                return activity;
            }
        }

        /// <summary>
        /// Takes the activity off the back stack and destroys it; the one under it resumes, after
        /// it gets the result when it asked for one.
        /// </summary>
        public static void Finish(Activity activity)
        {
            lock (Lock)
            {
                if (activity.IsFinishing || activity.State == ActivityState.Destroyed)
                {
                    return;
                }

                activity.IsFinishing = true;
                var wasTop = BackStack.LastOrDefault() == activity;
                if (activity.State == ActivityState.Resumed)
                {
                    activity.PerformWindowFocusChanged(false);
                    Instrumentation.CallActivityOnPause(activity);
                }

                BackStack.Remove(activity);
                var next = BackStack.LastOrDefault();
                if (activity.Caller != null && activity.Caller.State != ActivityState.Destroyed)
                {
                    activity.Caller.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
                }

                if (wasTop && next != null)
                {
                    MoveToResumed(next);
                }

                if (activity.State == ActivityState.Created || activity.State == ActivityState.Started || activity.State == ActivityState.Paused)
                {
                    Instrumentation.CallActivityOnStop(activity);
                }

                Instrumentation.CallActivityOnDestroy(activity);
            }
        }

        public static void FinishAll()
        {
            foreach (var activity in BackStack.ToArray().Reverse())
            {
                Finish(activity);
            }
        }

        /// <summary>
        /// The activity class with [Activity(MainLauncher = true)], or null.
        /// </summary>
        public static Type FindLauncher()
        {
            return ActivityTypes().FirstOrDefault(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
        }

        private static void MoveToResumed(Activity activity)
        {
            if (activity.State == ActivityState.Initialized)
            {
                Instrumentation.CallActivityOnCreate(activity, null);
            }

            if (activity.State == ActivityState.Stopped)
            {
                Instrumentation.CallActivityOnRestart(activity);
            }

            if (activity.State == ActivityState.Created || activity.State == ActivityState.Stopped)
            {
                Instrumentation.CallActivityOnStart(activity);
            }

            if (activity.State == ActivityState.Started || activity.State == ActivityState.Paused)
            {
                Instrumentation.CallActivityOnResume(activity);
                activity.PerformWindowFocusChanged(true);
            }
        }

        private static Type Resolve(Intent intent)
        {
            if (intent.Component != null)
            {
                return intent.Component;
            }

            if (intent.Action == Intent.ActionChooser && intent.Chosen != null)
            {
                return Resolve(intent.Chosen);
            }

            return ActivityTypes().FirstOrDefault(type => type.GetCustomAttributes<IntentFilterAttribute>().Any(filter => filter.Matches(intent)));
        }

        private static IEnumerable<Type> ActivityTypes()
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types.Where(t => t != null).ToArray();
                }

                foreach (var type in types)
                {
                    if (!type.IsAbstract && typeof(Activity).IsAssignableFrom(type) && type.GetCustomAttribute<ActivityAttribute>() != null)
                    {
                        yield return type;
                    }
                }
            }
        }

        private static string Describe(Intent intent)
        {
            return $"Intent {{ act={intent.Action} dat={intent.DataString} typ={intent.Type} }}";
        }
    }

    /// <summary>
    /// Makes activities and calls their lifecycle methods. The host runs every activity through
    /// it; a host program may call it as well, from a thread of its own, as Android's
    /// instrumentation does: RunOnMainSync to run code on the main thread (making the
    /// application and calling its OnCreate there), StartActivitySync to start an activity and
    /// get it back.
    /// </summary>
    public class Instrumentation : Java.Lang.Object
    {
        /// <summary>
        /// Starts the activity on the main thread and returns it once it is resumed.
        /// </summary>
        public Activity StartActivitySync(Intent intent)
        {
            Activity activity = null;
            RunOnMainSync(() => activity = ActivityHost.Start(intent, null, -1));
            return activity;
        }

        /// <summary>
        /// Runs the action on the main thread and waits for it; an exception it throws is
        /// thrown here. Not to be called on the main thread, which would wait for itself.
        /// </summary>
        public void RunOnMainSync(Action action)
        {
            var looper = OS.Looper.MainLooper;
            if (looper.IsCurrentThread)
            {
                throw new Java.Lang.RuntimeException("This method can not be called from the main application thread");
            }

            System.Runtime.ExceptionServices.ExceptionDispatchInfo failure = null;
            using (var done = new System.Threading.ManualResetEventSlim())
            {
                looper.Enqueue(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception exception)
                    {
                        failure = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception);
                    }
                    finally
                    {
                        done.Set();
                    }
                }, 0);
                done.Wait();
            }

            failure?.Throw();
        }

        public Activity NewActivity(Type type, Intent intent)
        {
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            activity.ApplyDeclaredTheme();
            return activity;
        }

        public void CallApplicationOnCreate(Application app) => app.OnCreate();

        public void CallActivityOnCreate(Activity activity, OS.Bundle icicle)
        {
            activity.State = ActivityState.Created;
            activity.PerformCreate(icicle);
        }

        public void CallActivityOnStart(Activity activity)
        {
            activity.State = ActivityState.Started;
            activity.PerformStart();
        }

        public void CallActivityOnRestart(Activity activity) => activity.PerformRestart();

        public void CallActivityOnResume(Activity activity)
        {
            activity.State = ActivityState.Resumed;
            activity.PerformResume();
        }

        public void CallActivityOnNewIntent(Activity activity, Intent intent) => activity.PerformNewIntent(intent);

        public void CallActivityOnPause(Activity activity)
        {
            activity.State = ActivityState.Paused;
            activity.PerformPause();
        }

        public void CallActivityOnStop(Activity activity)
        {
            activity.State = ActivityState.Stopped;
            activity.PerformStop();
        }

        public void CallActivityOnDestroy(Activity activity)
        {
            activity.State = ActivityState.Destroyed;
            activity.PerformDestroy();
        }
    }
}
