// Stand-in for MvvmCross.Forms: runs work on the Forms main thread.
using System;
using System.Threading.Tasks;
using MvvmCross.Base;
using Xamarin.Forms;

namespace MvvmCross.Forms.Core
{
    /// <summary>
    /// Uses the Forms platform's main thread: work runs at once when already on it, otherwise it
    /// is posted there.
    /// </summary>
    internal sealed class MvxFormsMainThreadDispatcher : IMvxMainThreadAsyncDispatcher
    {
        public void ExecuteOnMainThread(Action action)
        {
            if (Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(action);
            }
            else
            {
                action();
            }
        }

        public Task ExecuteOnMainThreadAsync(Func<Task> action)
        {
            return Device.IsInvokeRequired ? Device.InvokeOnMainThreadAsync(action) : action();
        }
    }
}
