// Stand-in for MvvmCross.Forms: view-model lifecycle calls shared by the Mvx pages.
using System.Collections.Generic;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Xamarin.Forms;

namespace MvvmCross.Forms.Views
{
    /// <summary>
    /// Tells view models that their page appeared, disappeared or left the page tree.
    /// </summary>
    internal static class MvxPageLifecycle
    {
        public static void Appearing(IMvxViewModel viewModel)
        {
            viewModel?.ViewAppearing();
            viewModel?.ViewAppeared();
        }

        public static void Disappearing(IMvxViewModel viewModel)
        {
            viewModel?.ViewDisappearing();
            viewModel?.ViewDisappeared();
        }

        /// <summary>
        /// Called when <paramref name="page"/> has been detached (popped, replaced as MainPage,
        /// closed as a modal): its view model, and those of the pages it holds (a navigation
        /// stack, tabs), are destroyed, each once. The held pages stay attached to it, so they get
        /// no call of their own.
        /// </summary>
        public static void Detached(Page page)
        {
            var viewModels = new List<IMvxViewModel>();
            Collect(page, viewModels);
            foreach (var viewModel in viewModels)
            {
                viewModel.ViewDestroy(true);
            }
        }

        private static void Collect(Page page, List<IMvxViewModel> viewModels)
        {
            if (page is IMvxView view && view.ViewModel != null && !viewModels.Contains(view.ViewModel))
            {
                viewModels.Add(view.ViewModel);
            }

            if (page is NavigationPage navigationPage)
            {
                foreach (var child in navigationPage.Navigation.NavigationStack)
                {
                    Collect(child, viewModels);
                }
            }
            else if (page is MultiPage<Page> multiPage)
            {
                foreach (var child in multiPage.Children)
                {
                    Collect(child, viewModels);
                }
            }
        }
    }
}
