// Stand-in for MvvmCross: the navigation service contract.
using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Navigation.EventArguments;
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation
{
    /// <summary>
    /// Opens view models (by type, by instance or by URL), optionally with a parameter and
    /// awaiting a result, and closes them.
    /// </summary>
    public interface IMvxNavigationService
    {
        /// <summary>Raised after a view model has been closed.</summary>
        event EventHandler<IMvxNavigateEventArgs> AfterClose;

        /// <summary>Completes once the view model has initialized, with whether the presenter showed its view.</summary>
        Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null)
            where TViewModel : IMvxViewModel;

        /// <summary>A cancelled token stops the navigation before the view model is built.</summary>
        Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter>;

        /// <summary>Completes with the result the view model is closed with (default when it closes without one).</summary>
        Task<TResult> Navigate<TViewModel, TResult>(IMvxBundle presentationBundle = null)
            where TViewModel : IMvxViewModelResult<TResult>;

        /// <summary>Completes with the result the view model is closed with (default when it closes without one).</summary>
        Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null)
            where TViewModel : IMvxViewModel<TParameter, TResult>;

        /// <summary>Shows an existing view model instance, running its Prepare and Initialize again.</summary>
        Task<bool> Navigate(IMvxViewModel viewModel, IMvxBundle presentationBundle = null);

        /// <summary>Opens what the route the URL matches (an [assembly: MvxNavigation]) maps it to; false when nothing is opened.</summary>
        Task<bool> Navigate(string path, IMvxBundle presentationBundle = null);

        /// <summary>Closes the view of <paramref name="viewModel"/>; false when the presenter could not.</summary>
        Task<bool> Close(IMvxViewModel viewModel);

        /// <summary>Closes the view of <paramref name="viewModel"/> and hands <paramref name="result"/> to the caller awaiting it.</summary>
        Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result);
    }

    public static class MvxNavigationExtensions
    {
        public static Task<bool> Navigate(this IMvxNavigationService navigationService, Uri path, IMvxBundle presentationBundle = null)
        {
            return navigationService.Navigate(path.ToString(), presentationBundle);
        }
    }
}
