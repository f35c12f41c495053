// Stand-in for MvvmCross: base for objects that hand work to the main thread.
using System;
using System.Threading.Tasks;
using MvvmCross.Logging;

namespace MvvmCross.Base
{
    /// <summary>
    /// Gives derived classes InvokeOnMainThread / InvokeOnMainThreadAsync through the dispatcher
    /// registered in the container.
    /// </summary>
    public abstract class MvxMainThreadDispatchingObject
    {
        /// <summary>
        /// The registered dispatcher, or one that runs on the calling thread when none is registered.
        /// </summary>
        protected IMvxMainThreadAsyncDispatcher AsyncDispatcher =>
            Mvx.IoCProvider.TryResolve(out IMvxMainThreadAsyncDispatcher dispatcher)
                ? dispatcher
                : MvxCallingThreadDispatcher.Instance;

        /// <summary>
        /// Runs <paramref name="action"/> on the main thread (at once when already there). With
        /// <paramref name="maskExceptions"/>, an exception is logged instead of thrown.
        /// </summary>
        protected void InvokeOnMainThread(Action action, bool maskExceptions = true)
        {
            AsyncDispatcher.ExecuteOnMainThread(maskExceptions ? Masked(action) : action);
        }

        /// <summary>
        /// Like <see cref="InvokeOnMainThread"/>, returning a task that completes when the action has run.
        /// </summary>
        protected Task InvokeOnMainThreadAsync(Action action, bool maskExceptions = true)
        {
            var toRun = maskExceptions ? Masked(action) : action;
            return AsyncDispatcher.ExecuteOnMainThreadAsync(() =>
            {
                toRun();
                return Task.CompletedTask;
            });
        }

        private static Action Masked(Action action)
        {
            return () =>
            {
                try
                {
                    action();
                }
                catch (Exception exception)
                {
                    MvxLogExtensions.LogMasked(exception);
                }
            };
        }
    }
}
