// Stand-in for MvvmCross.Forms: creates the page mapped to each view model and shows it as its attribute says.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using MvvmCross.Presenters.Attributes;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Xamarin.Forms;

namespace MvvmCross.Forms.Presenters
{
    /// <summary>
    /// Shows a request by creating the page the views container maps its view model to, binding it
    /// to the view model, and placing it as the page's presentation attribute says:
    /// <list type="bullet">
    /// <item>modal: pushed on the modal stack (wrapped in a navigation page if asked);</item>
    /// <item>tabbed, Tab position: added as a tab of the tabbed root;</item>
    /// <item>content page, or tabbed Root position: pushed on the current navigation page (the top
    /// modal's, the root's, or the selected tab's), or made the application's MainPage when there
    /// is none, when there is no root yet, or when NoHistory is set.</item>
    /// </list>
    /// A page without an attribute is shown as a content page.
    /// </summary>
    public class MvxFormsPagePresenter : IMvxFormsPagePresenter
    {
        private IMvxViewsContainer _viewsContainer;

        public MvxFormsPagePresenter(IMvxFormsViewPresenter platformPresenter)
        {
            PlatformPresenter = platformPresenter;
        }

        public IMvxFormsViewPresenter PlatformPresenter { get; }

        public Application FormsApplication => PlatformPresenter.FormsApplication;

        protected IMvxViewsContainer ViewsContainer =>
            _viewsContainer ?? (_viewsContainer = Mvx.IoCProvider.Resolve<IMvxViewsContainer>());

        /// <summary>
        /// The pages shown, bottom to top: the main page, down through navigation stacks and the
        /// selected tab, then each modal the same way. The last navigation page is the one a push
        /// goes to.
        /// </summary>
        protected IEnumerable<Page> CurrentPageTree
        {
            get
            {
                var mainPage = FormsApplication?.MainPage;
                if (mainPage == null)
                {
                    yield break;
                }

                foreach (var page in Descend(mainPage))
                {
                    yield return page;
                }
                foreach (var modal in mainPage.Navigation.ModalStack.ToList())
                {
                    foreach (var page in Descend(modal))
                    {
                        yield return page;
                    }
                }
            }
        }

        #region Show

        public virtual async Task<bool> Show(MvxViewModelRequest request)
        {
            var attribute = GetPresentationAttribute(request);
            switch (attribute)
            {
                case MvxModalPresentationAttribute modalAttribute:
                    await ShowModal(request, modalAttribute);
                    break;
                case MvxTabbedPagePresentationAttribute tabAttribute when tabAttribute.Position == TabbedPosition.Tab:
                    ShowTab(request, tabAttribute);
                    break;
                case MvxPagePresentationAttribute pageAttribute:
                    var page = CreatePage(pageAttribute.ViewType, request, pageAttribute);
                    await PushOrReplacePage(TopModalOrMainPage(), page, pageAttribute);
                    break;
                default:
                    throw new NotSupportedException($"{attribute.GetType().Name} is not a page presentation the Forms presenter can show.");
            }
            return true;
        }

        /// <summary>
        /// The attribute on the view mapped to the request's view model, or a content-page
        /// presentation when it has none; its ViewType and ViewModelType are filled in.
        /// </summary>
        public virtual MvxBasePresentationAttribute GetPresentationAttribute(MvxViewModelRequest request)
        {
            var viewType = ViewsContainer.GetViewType(request.ViewModelType);
            var attribute = viewType.GetCustomAttributes(typeof(MvxBasePresentationAttribute), true)
                                    .OfType<MvxBasePresentationAttribute>()
                                    .FirstOrDefault()
                            ?? new MvxContentPagePresentationAttribute();
            attribute.ViewType = viewType;
            attribute.ViewModelType = request.ViewModelType;
            return attribute;
        }

        /// <summary>
        /// Creates the page (of <paramref name="viewType"/>, or the one mapped to the request's view
        /// model) and binds it to the requested view model instance, which is then told its view
        /// was created.
        /// </summary>
        public virtual Page CreatePage(Type viewType, MvxViewModelRequest request, MvxBasePresentationAttribute attribute)
        {
            viewType = viewType ?? ViewsContainer.GetViewType(request.ViewModelType);

            Page page;
            try
            {
                page = (Page)Activator.CreateInstance(viewType);
            }
            catch (TargetInvocationException exception) when (exception.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                throw;
            }

            if (request is MvxViewModelInstanceRequest instanceRequest)
            {
                if (page is IMvxView view)
                {
                    view.ViewModel = instanceRequest.ViewModelInstance;
                }
                else
                {
                    page.BindingContext = instanceRequest.ViewModelInstance;
                }
                instanceRequest.ViewModelInstance.ViewCreated();
            }

            if (attribute is MvxPagePresentationAttribute pageAttribute
                && !string.IsNullOrEmpty(pageAttribute.Title)
                && string.IsNullOrEmpty(page.Title))
            {
                page.Title = pageAttribute.Title;
            }
            return page;
        }

        /// <summary>
        /// Pushes <paramref name="page"/> on the navigation page of <paramref name="rootPage"/>
        /// (itself, or its selected tab); replaces the root when there is no root, no navigation
        /// page, or the attribute says NoHistory.
        /// </summary>
        public virtual async Task PushOrReplacePage(Page rootPage, Page page, MvxPagePresentationAttribute attribute)
        {
            if (rootPage != null && !attribute.NoHistory)
            {
                var navigationPage = rootPage as NavigationPage ?? (rootPage as TabbedPage)?.CurrentPage as NavigationPage;
                if (navigationPage != null)
                {
                    await navigationPage.PushAsync(page);
                    return;
                }
            }

            await ReplaceRoot(page, attribute);
        }

        protected virtual NavigationPage CreateNavigationPage(Page pageRoot = null)
        {
            return pageRoot == null ? new MvxNavigationPage() : new MvxNavigationPage(pageRoot);
        }

        /// <summary>
        /// Pushes the page on the modal stack; with no main page yet it becomes the main page.
        /// </summary>
        protected virtual async Task ShowModal(MvxViewModelRequest request, MvxModalPresentationAttribute attribute)
        {
            var page = WrapIfAsked(CreatePage(attribute.ViewType, request, attribute), attribute);
            var mainPage = FormsApplication.MainPage;
            if (mainPage == null)
            {
                FormsApplication.MainPage = page;
                return;
            }
            await mainPage.Navigation.PushModalAsync(page);
        }

        protected virtual void ShowTab(MvxViewModelRequest request, MvxTabbedPagePresentationAttribute attribute)
        {
            var tabbedPage = CurrentPageTree.OfType<TabbedPage>().LastOrDefault()
                             ?? throw new InvalidOperationException($"No tabbed page is shown to add the tab of {request.ViewModelType.Name} to.");
            tabbedPage.Children.Add(WrapIfAsked(CreatePage(attribute.ViewType, request, attribute), attribute));
        }

        /// <summary>
        /// Closes the modals, then makes <paramref name="page"/> (wrapped if asked) the main page.
        /// </summary>
        protected async Task ReplaceRoot(Page page, MvxPagePresentationAttribute attribute)
        {
            var mainPage = FormsApplication.MainPage;
            while (mainPage != null && mainPage.Navigation.ModalStack.Count > 0)
            {
                await mainPage.Navigation.PopModalAsync(false);
            }
            FormsApplication.MainPage = WrapIfAsked(page, attribute);
        }

        #endregion

        #region Close

        /// <summary>
        /// Closes the view model's modal, or pops (or removes, when not on top) its page from the
        /// navigation stack holding it. A page at the root of a stack, or not shown, is not closed.
        /// </summary>
        public virtual async Task<bool> Close(IMvxViewModel viewModel)
        {
            var mainPage = FormsApplication.MainPage;
            if (mainPage == null)
            {
                return false;
            }
            if (mainPage.Navigation.ModalStack.Any(modal => Holds(modal, viewModel)))
            {
                return await CloseModal(viewModel, new MvxModalPresentationAttribute());
            }

            foreach (var navigationPage in CurrentPageTree.OfType<NavigationPage>().Reverse().ToList())
            {
                var stack = navigationPage.Navigation.NavigationStack;
                var page = stack.FirstOrDefault(p => Shows(p, viewModel));
                if (page == null)
                {
                    continue;
                }
                if (stack.Count == 1)
                {
                    return false;
                }

                await PopOrRemove(navigationPage, page);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Closes the modal holding the view model (and any modal above it). When the view model's
        /// page was pushed inside a modal navigation page, only that page is popped.
        /// </summary>
        protected virtual async Task<bool> CloseModal(IMvxViewModel viewModel, MvxModalPresentationAttribute attribute)
        {
            var navigation = FormsApplication.MainPage?.Navigation;
            var modal = navigation?.ModalStack.LastOrDefault(m => Holds(m, viewModel));
            if (modal == null)
            {
                return false;
            }

            if (modal is NavigationPage modalNavigation)
            {
                var page = modalNavigation.Navigation.NavigationStack.FirstOrDefault(p => Shows(p, viewModel));
                if (page != null && page != modalNavigation.RootPage)
                {
                    await PopOrRemove(modalNavigation, page);
                    return true;
                }
            }

            while (navigation.ModalStack.Count > 0 && navigation.ModalStack[navigation.ModalStack.Count - 1] != modal)
            {
                await navigation.PopModalAsync();
            }
            await navigation.PopModalAsync();
            return true;
        }

        #endregion

        #region Helpers

        private Page TopModalOrMainPage()
        {
            var mainPage = FormsApplication.MainPage;
            return mainPage?.Navigation.ModalStack.LastOrDefault() ?? mainPage;
        }

        private Page WrapIfAsked(Page page, MvxPagePresentationAttribute attribute)
        {
            return attribute.WrapInNavigationPage && !(page is NavigationPage) ? CreateNavigationPage(page) : page;
        }

        private static async Task PopOrRemove(NavigationPage navigationPage, Page page)
        {
            if (page == navigationPage.CurrentPage)
            {
                await navigationPage.PopAsync();
            }
            else
            {
                navigationPage.Navigation.RemovePage(page);
            }
        }

        private static IEnumerable<Page> Descend(Page page)
        {
            yield return page;

            IEnumerable<Page> children = Enumerable.Empty<Page>();
            if (page is NavigationPage navigationPage)
            {
                children = navigationPage.Navigation.NavigationStack.ToList();
            }
            else if (page is TabbedPage tabbedPage && tabbedPage.CurrentPage != null)
            {
                children = new[] { tabbedPage.CurrentPage };
            }

            foreach (var child in children)
            {
                foreach (var descendant in Descend(child))
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>True when the page's Forms binding context is the view model.</summary>
        private static bool Shows(Page page, IMvxViewModel viewModel)
        {
            return page != null && ReferenceEquals(page.BindingContext, viewModel);
        }

        /// <summary>True when the page, or a page on its navigation stack, shows the view model.</summary>
        private static bool Holds(Page page, IMvxViewModel viewModel)
        {
            return Shows(page, viewModel)
                   || (page is NavigationPage navigationPage && navigationPage.Navigation.NavigationStack.Any(p => Shows(p, viewModel)));
        }

        #endregion
    }
}
