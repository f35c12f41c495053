// Stand-in for MvvmCross: starts an asynchronous job from a view model and watches it.
using System;
using System.Threading.Tasks;
using MvvmCross.Logging;

namespace MvvmCross.ViewModels
{
    /// <summary>
    /// Runs a job without the caller awaiting it. A failure is written to the registered log
    /// rather than left unobserved; <see cref="Task"/> still reports it to anyone who awaits it.
    /// </summary>
    public sealed class MvxNotifyTask
    {
        private MvxNotifyTask(Task task)
        {
            Task = task;
            _ = WatchAsync(task);
        }

        /// <summary>The job's task.</summary>
        public Task Task { get; }

        /// <summary>
        /// Starts <paramref name="function"/>; an exception it throws before its first await ends up
        /// in <see cref="Task"/> like any later one.
        /// </summary>
        public static MvxNotifyTask Create(Func<Task> function)
        {
            Task task;
            try
            {
                task = function();
            }
            catch (Exception exception)
            {
                task = Task.FromException(exception);
            }
            return new MvxNotifyTask(task);
        }

        private static async Task WatchAsync(Task task)
        {
            try
            {
                await task.ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                if (Mvx.IoCProvider.TryResolve(out IMvxLog log))
                {
                    log.Log(MvxLogLevel.Error, () => "MvxNotifyTask failed: " + exception.Message, exception);
                }
            }
        }
    }
}
