// Stand-in for MvvmCross (Android): a swipe-to-refresh layout whose pull runs a command.
using System;
using System.Windows.Input;
using Android.Content;
using Android.Util;
using AndroidX.SwipeRefreshLayout.Widget;

namespace MvvmCross.DroidX
{
    public class MvxSwipeRefreshLayout : SwipeRefreshLayout
    {
        public MvxSwipeRefreshLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Refresh += OnRefresh;
        }

        /// <summary>Run on every pull, when it can execute.</summary>
        public ICommand RefreshCommand { get; set; }

        private void OnRefresh(object sender, EventArgs e)
        {
            var command = RefreshCommand;
            if (command != null && command.CanExecute(null))
            {
                command.Execute(null);
            }
        }
    }
}
