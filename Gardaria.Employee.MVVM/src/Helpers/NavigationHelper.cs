/*
 * Inspects Xamarin.Forms navigation starting from the application's MainPage. It finds the visible
 * page by unwrapping container pages, and it checks whether a page of a given exact type is shown,
 * is in the navigation stack, or sits atop a modal navigation page.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.MVVM.Helpers
{
    public static class NavigationHelper
    {
        public static bool IsForeground;
        #region GetCurrentPage
        /// <summary>
        /// Get the current page
        /// It resolves the navigation (for Multipage, row in navigation pages, etc) 
        /// to return the current visible page
        /// </summary>
        public static Page CurrentFormsPage()
        {
            // Unwraps one level each, in the order tab, master-detail, navigation: a TabbedPage
            // whose selected tab is a NavigationPage yields that NavigationPage's top page.
            var currentPage = Application.Current.MainPage;
            if (currentPage is TabbedPage) 
                currentPage = ((TabbedPage)currentPage).CurrentPage; 

            if (currentPage is MasterDetailPage) 
                currentPage = ((MasterDetailPage)currentPage).Detail; 

            if (currentPage is NavigationPage) 
                currentPage = ((NavigationPage)currentPage).CurrentPage;

            return currentPage;
        }
        #endregion

        #region Page contains or is type page
        /// <summary>
        /// Only modal pages that are NavigationPages are checked, and only their top page;
        /// Type.Equals needs an exact match, so subclasses don't count.
        /// </summary>
        public static bool ContainPageInModalStack(System.Type searchTypePage)
        {
            foreach (var modalPage in Application.Current.MainPage.Navigation.ModalStack)
            {
                if (modalPage is NavigationPage navigationPage)
                    if (navigationPage.CurrentPage.GetType().Equals(searchTypePage))
                        return true;
            }
            return false;
        }

        public static bool IsCurrentPageInNavigationStack(System.Type searchTypePage)
        {
            if (CurrentFormsPage().GetType().Equals(searchTypePage))
                return true;
            return false;
        }

        public static bool ContainsPageInNavigationStack(System.Type searchTypePage)
        {
            foreach(var page in Application.Current.MainPage.Navigation.NavigationStack)
            {
                if (page.GetType().Equals(searchTypePage))
                    return true; 
            }
            return false;
        }

        /// <summary>
        /// Looks only at the root MainPage, so a TabbedPage nested inside another page is not
        /// detected.
        /// </summary>
        public static bool CurrentPageHasTabs()
        {
            return Application.Current.MainPage is TabbedPage;
        }
        #endregion
    }
}
