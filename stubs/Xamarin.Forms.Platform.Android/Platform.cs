// Stand-in for the Android host (Xamarin.Forms.Platform.Android): the platform that shows the application's pages in
// its activity. Drawing nothing, it does what the Android platform does around a page shown: the
// page hidden gets Disappearing and the page shown Appearing; the elements of a shown page whose
// type has a renderer registered ([ExportRenderer]) get that renderer, made with the activity and
// given the element, and measured and laid out to the window's size, as the window does with a
// view tree it shows; the renderers of a page that leaves are disposed; a push or pop completes
// on the main looper after its caller returns, as the platform's transitions do.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using Xamarin.Forms.Internals;
using AView = Android.Views.View;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Shows the application's main page, the modals (it is the navigation the application's
    /// modal stack goes through), the current page of each navigation page and the current tab
    /// of each tabbed page:
    /// <list type="bullet">
    /// <item>main page set: the old one (with its modals) disappears and leaves, the new one appears;</item>
    /// <item>navigation push or pop, modal push or pop, tab made current: the page hidden gets
    /// Disappearing, the page shown Appearing;</item>
    /// <item>a page shown gets the renderers of its elements (and of those added to it later);
    /// a page that leaves (popped, removed, replaced) loses them, disposed.</item>
    /// </list>
    /// Pushes and pops complete on the main looper; an exception thrown while a page is shown
    /// reaches the one who navigated.
    /// </summary>
    public class Platform : INavigation
    {
        private static readonly BindableProperty RendererProperty =
            BindableProperty.CreateAttached("Renderer", typeof(IVisualElementRenderer), typeof(Platform), null);

        private readonly Context _context;
        private readonly Application _application;
        private readonly Handler _handler = new Handler(Looper.MainLooper);
        private readonly List<Page> _modals = new List<Page>();
        private readonly HashSet<Page> _watched = new HashSet<Page>();
        private Page _root;

        internal Platform(Context context, Application application)
        {
            _context = context;
            _application = application;
            application.PropertyChanged += OnApplicationPropertyChanged;
            application.NavigationProxy.Inner = this;
            SetPage(application.MainPage);
        }

        /// <summary>
        /// The renderer made for the element while its page is shown, or null.
        /// </summary>
        public static IVisualElementRenderer GetRenderer(VisualElement element) => (IVisualElementRenderer)element.GetValue(RendererProperty);

        public static void SetRenderer(VisualElement element, IVisualElementRenderer renderer) => element.SetValue(RendererProperty, renderer);

        #region INavigation

        public IReadOnlyList<Page> ModalStack
        {
            get
            {
                lock (_modals)
                {
                    return _modals.ToList();
                }
            }
        }

        public IReadOnlyList<Page> NavigationStack => new List<Page>();

        public Task PushModalAsync(Page modal) => PushModalAsync(modal, true);

        /// <summary>
        /// The page on top disappears; the modal gets its renderers and appears once the push
        /// completes.
        /// </summary>
        public Task PushModalAsync(Page modal, bool animated)
        {
            Top()?.SendDisappearing();
            lock (_modals)
            {
                _modals.Add(modal);
            }

            Watch(modal);
            return Post(() =>
            {
                if (Top() == modal)
                {
                    modal.SendAppearing();
                }
            });
        }

        public Task<Page> PopModalAsync() => PopModalAsync(true);

        /// <summary>
        /// The modal on top disappears; once the pop completes it leaves and the page beneath
        /// appears.
        /// </summary>
        public async Task<Page> PopModalAsync(bool animated)
        {
            Page modal;
            lock (_modals)
            {
                modal = _modals.Last();
                _modals.RemoveAt(_modals.Count - 1);
            }

            modal.SendDisappearing();
            await Post(() =>
            {
                Leave(modal);
                var top = Top();
                if (top != null)
                {
                    Watch(top);
                    top.SendAppearing();
                }
            });
            return modal;
        }

        public Task PushAsync(Page page) => PushAsync(page, true);

        public Task PushAsync(Page page, bool animated) => throw NotGlobal(nameof(PushAsync));

        public Task<Page> PopAsync() => PopAsync(true);

        public Task<Page> PopAsync(bool animated) => throw NotGlobal(nameof(PopAsync));

        public Task PopToRootAsync() => PopToRootAsync(true);

        public Task PopToRootAsync(bool animated) => throw NotGlobal(nameof(PopToRootAsync));

        public void InsertPageBefore(Page page, Page before) => throw NotGlobal(nameof(InsertPageBefore));

        public void RemovePage(Page page) => throw NotGlobal(nameof(RemovePage));

        #endregion

        /// <summary>
        /// Gives the back key to the page on top (the top modal, else the main page), whose own
        /// logic takes it; false when no page took it.
        /// </summary>
        internal bool SendBackButtonPressed() => Top()?.SendBackButtonPressed() ?? false;

        #region Pages shown

        private void OnApplicationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage))
            {
                SetPage(_application.MainPage);
            }
        }

        /// <summary>
        /// The new main page takes the place of the old one and its modals, which disappear and
        /// leave.
        /// </summary>
        private void SetPage(Page page)
        {
            if (page == _root)
            {
                return;
            }

            List<Page> leaving;
            lock (_modals)
            {
                leaving = _modals.AsEnumerable().Reverse().ToList();
                _modals.Clear();
            }

            if (_root != null)
            {
                leaving.Add(_root);
            }

            foreach (var old in leaving)
            {
                old.SendDisappearing();
                Leave(old);
            }

            _root = page;
            if (page != null)
            {
                Watch(page);
                page.SendAppearing();
            }
        }

        private Page Top()
        {
            lock (_modals)
            {
                return _modals.LastOrDefault() ?? _root;
            }
        }

        /// <summary>
        /// True when the page is in view: the page on top or, down from it, the current page of
        /// a navigation or tabbed page in view.
        /// </summary>
        private bool IsShown(Page page)
        {
            for (var shown = Top(); shown != null; shown = (shown as IPageContainer<Page>)?.CurrentPage)
            {
                if (shown == page)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Follows a page come into view: a navigation page's pushes and pops and a tabbed page's
        /// tab changes, down to their current page; any other page gets the renderers of its
        /// elements, and of the elements added to it later.
        /// </summary>
        private void Watch(Page page)
        {
            var first = _watched.Add(page);
            switch (page)
            {
                case NavigationPage navigation:
                    if (first)
                    {
                        navigation.PushRequested += OnPushRequested;
                        navigation.PopRequested += OnPopRequested;
                        navigation.PopToRootRequested += OnPopToRootRequested;
                        navigation.RemovePageRequested += OnRemovePageRequested;
                    }

                    if (navigation.CurrentPage != null)
                    {
                        Watch(navigation.CurrentPage);
                    }

                    break;
                case TabbedPage tabs:
                    if (first)
                    {
                        tabs.PropertyChanging += OnTabChanging;
                        tabs.CurrentPageChanged += OnTabChanged;
                    }

                    if (tabs.CurrentPage != null)
                    {
                        Watch(tabs.CurrentPage);
                    }

                    break;
                default:
                    if (first)
                    {
                        page.DescendantAdded += OnDescendantAdded;
                        page.DescendantRemoved += OnDescendantRemoved;
                    }

                    foreach (var element in new Element[] { page }.Concat(page.Descendants()).ToList())
                    {
                        CreateRenderer(element);
                    }

                    break;
            }
        }

        /// <summary>
        /// The page leaves: it and the pages it holds are no longer followed, and every renderer
        /// made for their elements is disposed.
        /// </summary>
        private void Leave(Page page)
        {
            foreach (var element in new Element[] { page }.Concat(page.Descendants()).ToList())
            {
                if (element is Page held && _watched.Remove(held))
                {
                    if (held is NavigationPage navigation)
                    {
                        navigation.PushRequested -= OnPushRequested;
                        navigation.PopRequested -= OnPopRequested;
                        navigation.PopToRootRequested -= OnPopToRootRequested;
                        navigation.RemovePageRequested -= OnRemovePageRequested;
                    }
                    else if (held is TabbedPage tabs)
                    {
                        tabs.PropertyChanging -= OnTabChanging;
                        tabs.CurrentPageChanged -= OnTabChanged;
                    }
                    else
                    {
                        held.DescendantAdded -= OnDescendantAdded;
                        held.DescendantRemoved -= OnDescendantRemoved;
                    }
                }

                DisposeRenderer(element);
            }
        }

        private void OnPushRequested(object sender, NavigationRequestedEventArgs e)
        {
            var navigation = (NavigationPage)sender;
            var hidden = navigation.Navigation.NavigationStack.TakeWhile(page => page != e.Page).LastOrDefault();
            Watch(e.Page);
            e.Task = Post(() =>
            {
                if (IsShown(navigation))
                {
                    hidden?.SendDisappearing();
                    e.Page.SendAppearing();
                }
            });
        }

        private void OnPopRequested(object sender, NavigationRequestedEventArgs e)
        {
            var navigation = (NavigationPage)sender;
            var beneath = e.Page == navigation.CurrentPage ? navigation.Navigation.NavigationStack.TakeWhile(page => page != e.Page).LastOrDefault() : null;
            e.Task = Post(() =>
            {
                if (IsShown(navigation))
                {
                    e.Page.SendDisappearing();
                    if (beneath != null)
                    {
                        Watch(beneath);
                        beneath.SendAppearing();
                    }
                }

                Leave(e.Page);
            });
        }

        private void OnPopToRootRequested(object sender, NavigationRequestedEventArgs e)
        {
            var navigation = (NavigationPage)sender;
            var above = navigation.Navigation.NavigationStack.Skip(1).ToList();
            e.Task = Post(() =>
            {
                if (IsShown(navigation))
                {
                    navigation.CurrentPage.SendDisappearing();
                    Watch(navigation.RootPage);
                    navigation.RootPage.SendAppearing();
                }

                foreach (var page in above)
                {
                    Leave(page);
                }
            });
        }

        private void OnRemovePageRequested(object sender, NavigationRequestedEventArgs e) => Leave(e.Page);

        private void OnTabChanging(object sender, PropertyChangingEventArgs e)
        {
            var tabs = (TabbedPage)sender;
            if (e.PropertyName == nameof(TabbedPage.CurrentPage) && tabs.CurrentPage != null && IsShown(tabs))
            {
                tabs.CurrentPage.SendDisappearing();
            }
        }

        private void OnTabChanged(object sender, EventArgs e)
        {
            var tabs = (TabbedPage)sender;
            if (tabs.CurrentPage != null && IsShown(tabs))
            {
                Watch(tabs.CurrentPage);
                tabs.CurrentPage.SendAppearing();
            }
        }

        private void OnDescendantAdded(object sender, ElementEventArgs e) => CreateRenderer(e.Element);

        private void OnDescendantRemoved(object sender, ElementEventArgs e) => DisposeRenderer(e.Element);

        #endregion

        #region Renderers

        /// <summary>
        /// Makes the renderer registered for the element's type, if any and none is made yet,
        /// with the activity, gives it the element and lays its view out in the window.
        /// </summary>
        private void CreateRenderer(Element element)
        {
            if (!(element is VisualElement visual) || GetRenderer(visual) != null)
            {
                return;
            }

            var type = Registrar.Registered.GetHandlerTypeForObject(visual);
            if (type == null || !typeof(IVisualElementRenderer).IsAssignableFrom(type))
            {
                return;
            }

            IVisualElementRenderer renderer;
            try
            {
                renderer = (IVisualElementRenderer)Activator.CreateInstance(type, _context);
            }
            catch (TargetInvocationException exception) when (exception.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                throw;
            }

            SetRenderer(visual, renderer);
            renderer.SetElement(visual);
            WindowManager.AddView(renderer.View, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        /// <summary>
        /// The window manager that shows a renderer's view tree in a window the display's size:
        /// measured and laid out there, and again after a layout request in it, as the window
        /// does with a view tree it shows.
        /// </summary>
        private IWindowManager WindowManager => (IWindowManager)_context.GetSystemService(Context.WindowService);

        private void DisposeRenderer(Element element)
        {
            if (element is VisualElement visual && GetRenderer(visual) is IVisualElementRenderer renderer)
            {
                SetRenderer(visual, null);
                WindowManager.RemoveView(renderer.View);
                renderer.Dispose();
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Runs the action on the main looper after the caller returns; the task completes once
        /// it has run (with its exception, if it threw).
        /// </summary>
        private Task<bool> Post(Action action)
        {
            var completion = new TaskCompletionSource<bool>();
            _handler.Post(() =>
            {
                try
                {
                    action();
                    completion.SetResult(true);
                }
                catch (Exception exception)
                {
                    completion.SetException(exception);
                }
            });
            return completion.Task;
        }

        private static InvalidOperationException NotGlobal(string method)
        {
            return new InvalidOperationException(method + " is not supported globally on Android, please use a NavigationPage.");
        }

        #endregion
    }
}
