/*
 * Pops Xamarin.Forms navigation stacks back to the page that belongs to a given view model type,
 * or to the root. Each method starts from the main page, or from the selected tab's page when the
 * main page is a TabbedPage. Pages are matched by type through GetPageTypeForViewModel, which maps
 * a view model type to a page type by naming convention. Pages between the target and the top are
 * removed without animation first, so only one visible transition happens.
 */
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Gardaria.Employee.Services.Extensions
{
    public static class MvxNavigationExtension
    {
        /// <summary>
        /// Leaves the first page of the view model's page type on top. Example: with stack [A, B,
        /// C, D] and target B at index 1, the loop removes C at index 2, then D is popped, giving
        /// [A, B].
        /// </summary>
        public static async Task PopToViewModel<TViewModel>(this IMvxNavigationService navigationService)
            where TViewModel : IMvxViewModel
        {
            Page currentPage = Application.Current?.MainPage;
            if (currentPage is TabbedPage tabbed) currentPage = tabbed.CurrentPage;
            if (currentPage == null) return;

            var pageType = GetPageTypeForViewModel(typeof(TViewModel));
            var page = currentPage.Navigation.NavigationStack.FirstOrDefault(x => x.GetType() == pageType);
            var targetPageIndex = currentPage.Navigation.NavigationStack.IndexOf(page);
            // Counts down from the page under the top, so each removal never shifts an index still
            // to be visited. The top page is left for the final PopAsync.
            for (var i = currentPage.Navigation.NavigationStack.Count - 2; i > targetPageIndex; i--)
                currentPage.Navigation.RemovePage(currentPage.Navigation.NavigationStack[i]);

            await currentPage.Navigation.NavigationStack.Last().Navigation.PopAsync();
        }

        /// <summary>
        /// Works like PopToViewModel, but the loop also removes the target itself (&gt;=), so the
        /// stack lands on the page below it: [A, B, C, D] with target B ends as [A].
        /// </summary>
        public static async Task PopToPreviousViewModel<TViewModel>(this IMvxNavigationService navigationService) where TViewModel : IMvxViewModel
        {
            Page currentPage = Application.Current?.MainPage;
            if (currentPage is TabbedPage tabbed) currentPage = tabbed.CurrentPage;
            if (currentPage == null) return;

            var pageType = GetPageTypeForViewModel(typeof(TViewModel));
            var page = currentPage.Navigation.NavigationStack.FirstOrDefault(x => x.GetType() == pageType);
            var targetPageIndex = currentPage.Navigation.NavigationStack.IndexOf(page);
            for (var i = currentPage.Navigation.NavigationStack.Count - 2; i >= targetPageIndex; i--)
                currentPage.Navigation.RemovePage(currentPage.Navigation.NavigationStack[i]);

            await currentPage.Navigation.NavigationStack.Last().Navigation.PopAsync();
        }

        public static async Task PopToViewModel<TViewModel, TResult>(this IMvxNavigationService navigationService, TResult parameters)
            where TViewModel : IMvxViewModel
            where TResult : class
        {
            Page currentPage = Application.Current.MainPage;
            if (currentPage is TabbedPage tabbed) currentPage = tabbed.CurrentPage;
            if (currentPage == null) return;

            GetViewModelPage(typeof(TViewModel));
            var pageType = GetPageTypeForViewModel(typeof(TViewModel));
            var page = currentPage.Navigation.NavigationStack.FirstOrDefault(x => x.GetType() == pageType);
            var targetPageIndex = currentPage.Navigation.NavigationStack.IndexOf(page);
            for (var i = currentPage.Navigation.NavigationStack.Count - 2; i > targetPageIndex; i--)
                currentPage.Navigation.RemovePage(currentPage.Navigation.NavigationStack[i]);

            // Instead of popping, closes the top page's view model through MvvmCross and passes
            // parameters as its result. The as-cast yields null if that binding context is not an
            // IMvxViewModelResult<TResult>.
            await navigationService.Close(currentPage.Navigation.NavigationStack.Last().BindingContext as IMvxViewModelResult<TResult>, parameters);
        }

        public static async Task PopToRootPage(this IMvxNavigationService navigationService, IMvxViewModel currentViewModel)
        {
            Page currentPage = Application.Current?.MainPage;
            if (currentPage is TabbedPage tabbedPage)
            {
                currentPage = tabbedPage.CurrentPage;
                // When a view model is given and is not the selected tab's, the stack of every
                // NavigationPage tab is searched for the page bound to that same instance. If none
                // is found, currentPage becomes null and nothing is popped.
                if (currentViewModel != null && currentPage.BindingContext != currentViewModel)
                {
                    var all = tabbedPage.Children.OfType<NavigationPage>().SelectMany(p => p.Navigation.NavigationStack);
                    currentPage = all.FirstOrDefault(p => p.BindingContext == currentViewModel);
                }
            }

            if (currentPage?.Navigation != null)
            {
                await currentPage.Navigation.PopToRootAsync();
            }
        }

        public static Page GetViewModelPage(System.Type viewModelType)
        {
            var pageType = GetPageTypeForViewModel(viewModelType);

            Page currentPage = Application.Current.MainPage;
            if (currentPage is TabbedPage tabbed) currentPage = tabbed.CurrentPage;
            if (currentPage == null) return null;

            Page page = currentPage.Navigation.NavigationStack.FirstOrDefault(x => x.GetType() == pageType);
            int targetPageIndex = currentPage.Navigation.NavigationStack.IndexOf(page);
            // When no page of that type is present the index is -1 and null is returned.
            return targetPageIndex < 0 ? null : currentPage.Navigation.NavigationStack[targetPageIndex];
        }

        /// <summary>
        /// Example: a type named SettingsViewModel in an assembly whose full name contains MVVM
        /// maps to a type named SettingsPage in the assembly named with Forms instead. Replace
        /// changes every occurrence, and null is returned when no type name matches exactly.
        /// </summary>
        public static System.Type GetPageTypeForViewModel(System.Type viewModelType)
        {
            var viewName = viewModelType.Name.Replace("ViewModel", "Page");

            var viewAssemblyName = viewModelType.GetTypeInfo().Assembly.FullName.Replace("MVVM", "Forms");
            var viewAssembly = Assembly.Load(viewAssemblyName);

            return viewAssembly.GetTypes()
                .FirstOrDefault(type => type.Name.Equals(viewName));
        }
    }
}
