// Stand-in for MvvmCross: decides and opens the first screen.
using System.Threading.Tasks;
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels
{
    public interface IMvxAppStart
    {
        /// <summary>Navigates to the first view model; <paramref name="hint"/> is what the platform passed at launch.</summary>
        Task StartAsync(object hint = null);
    }

    public abstract class MvxAppStart : IMvxAppStart
    {
        protected MvxAppStart(IMvxApplication application, IMvxNavigationService navigationService)
        {
            // The application is already initialized by the setup; only navigation is needed here.
            NavigationService = navigationService;
        }

        protected IMvxNavigationService NavigationService { get; }

        public Task StartAsync(object hint = null)
        {
            return NavigateToFirstViewModel(hint);
        }

        protected abstract Task NavigateToFirstViewModel(object hint = null);
    }
}
