/*
 * Customizes how MvvmCross Forms pages are presented, pushed and closed, and reads back which view
 * models are on screen. GetPresentationAttribute turns a "ModalOnPush" presentation value into a
 * modal attribute. CreatePage wraps every modal page in a base navigation page with an iOS
 * presentation style. In a tabbed root, PushOrReplacePage sends pages with history to the selected
 * tab's stack. Close pops one extra page when the page just below the top comes from the notify
 * assembly. GetViewModelStack walks Application.Current.MainPage through its tabs, modal stacks
 * and navigation stacks.
 */
using MvvmCross.Forms.Presenters;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using MvvmCross.Presenters.Attributes;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Forms.Extensions;
using Gardaria.Employee.Forms.Pages;
using Gardaria.Employee.Forms.Pages.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;
using WelsaLin.CrossCutting;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using NavigationPage = Xamarin.Forms.NavigationPage;
using Page = Xamarin.Forms.Page;
using Application = Xamarin.Forms.Application;

namespace Gardaria.Employee.Forms
{
    public class CustomMvxFormsPagePresenter : MvxFormsPagePresenter
    {
        /// <summary>
        /// Close compares this name against the assembly of the page just below the top of the
        /// navigation stack.
        /// </summary>
        private const string NotifyAssembly = "Gardaria.Employee.Notify.Forms";
        public CustomMvxFormsPagePresenter(IMvxFormsViewPresenter platformPresenter) : base(platformPresenter)
        {
        }

        /// <summary>
        /// Every navigation page this presenter creates is an MvxBaseNavigationPage, including the
        /// modal wrappers built in CreatePage.
        /// </summary>
        protected override NavigationPage CreateNavigationPage(Page pageRoot = null)
        {
            return new MvxBaseNavigationPage(pageRoot);
        }
        public override Task<bool> Close(IMvxViewModel viewModel)
        {

            // The last navigation page in the current page tree is the innermost one, and its
            // stack is the one inspected.
            var page = CurrentPageTree.LastOrDefault(p => p is MvxNavigationPage) as MvxNavigationPage;

            // With at least two pages, index Count - 2 is the page beneath the top. For a stack
            // [A, B, C] the check looks at B, and if B's type is from the notify assembly one page
            // is popped before the normal close.
            if (page.Navigation.NavigationStack.Count >= 2 && page.Navigation.NavigationStack[page.Navigation.NavigationStack.Count - 2]
                                                                       .GetType().Assembly.GetName().Name == NotifyAssembly)
            {
                page.PopAsync();
            }

            // A modal navigation page is closed through the modal path with a new default modal
            // attribute.
            if (page.IsModal())
            {
                return base.CloseModal(viewModel, new MvxModalPresentationAttribute());
            }

            return base.Close(viewModel);
        }

        public override MvxBasePresentationAttribute GetPresentationAttribute(MvxViewModelRequest request)
        {
            // This is null when the request has no presentation values. Only a true result counts,
            // so a missing key or a null dictionary falls through to the base attribute. The value
            // stored under the key is ignored.
            var hasModalOnPush = request.PresentationValues?.TryGetValue("ModalOnPush", out _);

            // WrapInNavigationPage is false here, but CreatePage still wraps every modal page in
            // its own navigation page.
            var presentationAttribute = new MvxModalPresentationAttribute()
            {
                WrapInNavigationPage = false
            };

            if (hasModalOnPush == true)
            {
                return presentationAttribute;
            }

            return base.GetPresentationAttribute(request);
        }

        public override Page CreatePage(Type viewType, MvxViewModelRequest request, MvxBasePresentationAttribute attribute)
        {
            // All modal attributes reach this branch, including the one built for ModalOnPush.
            if (attribute is MvxModalPresentationAttribute)
            {
                // When the caller passes no view type, it is resolved from the request's view
                // model type.
                viewType = viewType ?? ViewsContainer.GetViewType(request.ViewModelType);

                var navPage = CreateNavigationPage(base.CreatePage(viewType, request, attribute));
                // FlightActivityViewModel is the only modal shown full screen on iOS; every other
                // modal uses a form sheet.
                if (request.ViewModelType == typeof(FlightActivityViewModel))
                {
                    navPage.On<iOS>().SetModalPresentationStyle(UIModalPresentationStyle.FullScreen);
                }
                else
                {
                    navPage.On<iOS>().SetModalPresentationStyle(UIModalPresentationStyle.FormSheet);
                }
                return navPage;
            }

            return base.CreatePage(viewType, request, attribute);
        }

        /// <summary>
        /// In a tabbed root, pages with history are pushed onto the selected tab's navigation page;
        /// if that tab is not an MvxNavigationPage, the base presenter handles the push.
        /// </summary>
        public override Task PushOrReplacePage(Page rootPage, Page page, MvxPagePresentationAttribute attribute)
        {
            if (rootPage is MvxTabbedPage mvxTabbedPage)
            {
                // NoHistory pages, and tabs that are not navigation pages, are left to the base
                // presenter.
                if (!attribute.NoHistory && mvxTabbedPage.CurrentPage is MvxNavigationPage currentNavPage)
                {

                    return currentNavPage.PushAsync(page);
                }
                return base.PushOrReplacePage(rootPage, page, attribute);
            }
            return base.PushOrReplacePage(rootPage, page, attribute);
        }


        /// <summary>
        /// The list is ordered root view model first, then modal stacks, then navigation stacks,
        /// with nulls removed at the end. It is empty when the main page is not a tabbed,
        /// navigation or content page.
        /// </summary>
        public IEnumerable<IMvxViewModel> GetViewModelStack()
        {
            // A mutable list is used so entries can be appended and nulls removed afterwards.
            var stack = Enumerable.Empty<IMvxViewModel>().ToList();
            var mainPage = Application.Current.MainPage;

            if (mainPage is MvxTabbedPage mvxTabbedPage)
            {
                stack.Add(mvxTabbedPage.ViewModel);
                // Modal stacks are read only from the first tab's navigation page; a first tab
                // that is not a navigation page is skipped here.
                if (mvxTabbedPage.Children.FirstOrDefault() is MvxNavigationPage firstNavigationPage)
                {
                    stack.AddRange(GetModalViewModelStackFromNavigationPage(firstNavigationPage));
                }

                // Each tab contributes: a navigation tab adds its whole stack, a content tab adds
                // its own view model, and any other page type adds nothing.
                foreach (var page in mvxTabbedPage.Children)
                {
                    if (page is MvxNavigationPage mvxNavigationPage)
                    {
                        stack.AddRange(GetViewModelStackFromNavigationPage(mvxNavigationPage));
                    }
                    else if (page is MvxContentPage mvxContentPage)
                    {
                        stack.Add(mvxContentPage.ViewModel);
                    }
                }
            }
            else if (mainPage is MvxNavigationPage mvxNavigationPage)
            {
                // For a navigation root, the order is its own view model, then its modals, then
                // its pushed pages.
                stack.Add(mvxNavigationPage.ViewModel);
                stack.AddRange(GetModalViewModelStackFromNavigationPage(mvxNavigationPage));
                stack.AddRange(GetViewModelStackFromNavigationPage(mvxNavigationPage));
            }
            else if (mainPage is MvxContentPage mvxContentPage)
            {
                stack.Add(mvxContentPage.ViewModel);
            }

            // Nulls come from pages with no view model and from pages that GetViewModelFromPage
            // cannot map.
            stack.RemoveAll(v => v == null);

            return stack;
        }

        /// <summary>
        /// Reads the page's modal stack in order. A content modal adds its view model, and a
        /// navigation modal adds the view model of every page in its own navigation stack through
        /// GetViewModelFromPage.
        /// </summary>
        private IEnumerable<IMvxViewModel> GetModalViewModelStackFromNavigationPage(MvxNavigationPage page)
        {
            var viewModelStack = Enumerable.Empty<IMvxViewModel>().ToList();

            if (page.Navigation.ModalStack.Any())
            {
                foreach (var modalPage in page.Navigation.ModalStack)
                {
                    if (modalPage is MvxContentPage mvxContentPage)
                    {
                        viewModelStack.Add(mvxContentPage.ViewModel);
                    }
                    else if (modalPage is MvxNavigationPage mvxNavigationPage)
                    {
                        if (page.Navigation.NavigationStack.Any())
                        {
                            viewModelStack.AddRange(mvxNavigationPage.Navigation.NavigationStack.Select(GetViewModelFromPage));
                        }
                    }
                }
            }

            return viewModelStack;
        }

        /// <summary>
        /// Flattens the stack recursively. Content pages add their view model, nested navigation
        /// pages are expanded by recursion, and other pages add nothing. For example, [Content A,
        /// Nav N containing Content B] gives [A's view model, B's view model].
        /// </summary>
        private IEnumerable<IMvxViewModel> GetViewModelStackFromNavigationPage(MvxNavigationPage page)
        {
            var viewModelStack = Enumerable.Empty<IMvxViewModel>().ToList();

            if (page.Navigation.NavigationStack.Any())
            {
                viewModelStack.AddRange(page.Navigation.NavigationStack.SelectMany(p =>
                {
                    return p is MvxContentPage mvxContentPage
                        ? mvxContentPage.ViewModel.Yield()
                        : p is MvxNavigationPage childNavigationPage
                            ? GetViewModelStackFromNavigationPage(childNavigationPage)
                            : Enumerable.Empty<IMvxViewModel>();
                }));
            }

            return viewModelStack;
        }

        /// <summary>
        /// A navigation page or content page gives its own view model; any other page gives null,
        /// which GetViewModelStack later removes.
        /// </summary>
        private IMvxViewModel GetViewModelFromPage(Page page)
        {
            return page is MvxNavigationPage mvxNavigationPage
                ? mvxNavigationPage.ViewModel
                : (page as MvxContentPage)?.ViewModel;
        }
    }
}
