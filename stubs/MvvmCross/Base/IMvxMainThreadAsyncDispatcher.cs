// Stand-in for MvvmCross: runs work on the UI (main) thread of the platform.
using System;
using System.Threading.Tasks;

namespace MvvmCross.Base
{
    /// <summary>
    /// Runs work on the platform's main thread. A UI platform registers its own in the container;
    /// without one, work runs on the calling thread (a host with no UI loop has no other thread to
    /// run it on).
    /// </summary>
    public interface IMvxMainThreadAsyncDispatcher
    {
        /// <summary>Runs <paramref name="action"/> now when on the main thread, otherwise queues it there.</summary>
        void ExecuteOnMainThread(Action action);

        /// <summary>Runs <paramref name="action"/> on the main thread; the task completes when it has finished.</summary>
        Task ExecuteOnMainThreadAsync(Func<Task> action);
    }

    /// <summary>
    /// The dispatcher used when none is registered: runs everything on the calling thread.
    /// </summary>
    internal sealed class MvxCallingThreadDispatcher : IMvxMainThreadAsyncDispatcher
    {
        public static readonly MvxCallingThreadDispatcher Instance = new MvxCallingThreadDispatcher();

        public void ExecuteOnMainThread(Action action)
        {
            action();
        }

        public Task ExecuteOnMainThreadAsync(Func<Task> action)
        {
            try
            {
                return action();
            }
            catch (Exception exception)
            {
                return Task.FromException(exception);
            }
        }
    }
}
