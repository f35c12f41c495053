/*
 * Chooses the first screen from the stored user. It reads the current user synchronously by
 * waiting on a background lookup. If there is no user, it may unsubscribe from people
 * notifications and then opens the login screen. Otherwise it asks the view-model resolver for a
 * home view model based on whether the user is crew, and navigates there.
 */
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using MvvmCross.Navigation;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.MVVM.ViewModels;
using Gardaria.Employee.Services.IServices;
using Xamarin.Essentials;

namespace Gardaria.Employee.StartUp
{

    /// <summary>
    /// MvvmCross builds this object from the container once App.Initialize has registered it as the
    /// custom app start.
    /// </summary>
    public class AppStart : MvxAppStart
    {
        private readonly IManagementUser _managementUser;
        private readonly IManagementLogin _managementLogin;
        private readonly IViewModelResolverService _viewModelResolverService;

        public AppStart(
            IMvxApplication application, 
            IMvxNavigationService navigationServiceService,
            IManagementUser managementUser,
            IManagementLogin managementLogin,
            IViewModelResolverService viewModelResolverService)
            : base(application, navigationServiceService)
        {
            _managementUser = managementUser;
            _managementLogin = managementLogin;
            _viewModelResolverService = viewModelResolverService;
        }

        protected override async Task NavigateToFirstViewModel(object hint = null)
        {
            // Blocks until the user lookup finishes. A null result means no one is signed in.
            var authUser = GetCurrentUser();
          
            if (authUser == null)
            {
                // Runs before the login navigation, so a stale notification subscription is
                // dropped whenever nobody is signed in.
                UnsubscribeFromPeopleNotifications();
                await NavigationService.Navigate<LoginViewModel>();
                return;
            }

            // The IsCrew flag is the only user data that decides which home view model is used.
            var homeViewModel = _viewModelResolverService.GetHomeViewModel(authUser.IsCrew);
            
            await NavigationService.Navigate(homeViewModel);
        }

        private Entities.DataModel.Users.EmployeeUser GetCurrentUser()
        {
            // The TaskCompletionSource carries either the result or the exception from the
            // background lookup back to the waiting caller.
            TaskCompletionSource<Entities.DataModel.Users.EmployeeUser> authTask = new TaskCompletionSource<Entities.DataModel.Users.EmployeeUser>();
            
            async Task GetUserAsync()
            {
                try
                {
                    authTask.SetResult(await _managementUser.GetAsync());
                }
                catch (System.Exception ex)
                {
                    authTask.SetException(ex);
                }
            }

            // GetUserAsync runs on the thread pool. The wait below therefore blocks on work that
            // does not need the calling thread.
            Task.Run(GetUserAsync);
            
            // If GetAsync throws, the exception is passed to the task and rethrown by this wait.
            return authTask.Task.Result;
        }

        

        private void UnsubscribeFromPeopleNotifications()
        {
            // The defaults of empty text and false mean missing preferences skip the unsubscribe
            // call.
            var email = Preferences.Get("Email", string.Empty);
            var isSubscribed = Preferences.Get("IsSubscribed", false);
            if (isSubscribed && !string.IsNullOrEmpty(email))
            {
                // The result of this call is not checked.
                _managementLogin.TryPeopleNotificationsUnsubscribe();
            }
        }

    }

}
