// Stand-in for Rg.Plugins.Popup: the popup stack, with the page lifecycle and animations.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    /// <summary>
    /// Keeps the pushed popups in order. A pushed page is parented to the application, so its
    /// resources resolve, and gets Appearing; a popped page gets Disappearing and loses its parent.
    /// Both run on the main thread, whatever thread calls, as the library does: a popup closed
    /// from another thread while it still appears would otherwise have its content set by both
    /// animations at once.
    /// </summary>
    internal class PopupNavigationImpl : IPopupNavigation
    {
        private readonly List<PopupPage> _popupStack = new List<PopupPage>();
        private readonly object _lock = new object();

        public IReadOnlyList<PopupPage> PopupStack
        {
            get
            {
                lock (_lock)
                {
                    return _popupStack.ToList().AsReadOnly();
                }
            }
        }

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            lock (_lock)
            {
                if (_popupStack.Contains(page))
                {
                    throw new InvalidOperationException("The page has been pushed already. Pop it before pushing it again.");
                }

                _popupStack.Add(page);
            }

            return Device.InvokeOnMainThreadAsync(() => AppearAsync(page, animate));
        }

        private static async Task AppearAsync(PopupPage page, bool animate)
        {
            if (page.Parent == null && Application.Current != null)
            {
                page.Parent = Application.Current;
            }

            var animation = animate ? page.Animation : null;
            animation?.Preparing(page.Content, page);

            page.SendAppearing();

            if (animation != null)
            {
                await animation.Appearing(page.Content, page);
            }
        }

        public Task PopAsync(bool animate = true)
        {
            PopupPage page;
            lock (_lock)
            {
                page = _popupStack.LastOrDefault();
                if (page == null)
                {
                    throw new IndexOutOfRangeException("There is no page in PopupStack.");
                }

                // Taken off at once, so a second pop started meanwhile removes the next page.
                _popupStack.RemoveAt(_popupStack.Count - 1);
            }

            return Device.InvokeOnMainThreadAsync(() => DisappearAsync(page, animate));
        }

        private static async Task DisappearAsync(PopupPage page, bool animate)
        {
            var animation = animate ? page.Animation : null;
            if (animation != null)
            {
                await animation.Disappearing(page.Content, page);
            }

            page.SendDisappearing();
            animation?.Disposing(page.Content, page);

            if (page.Parent == Application.Current)
            {
                page.Parent = null;
            }
        }
    }
}
