// Stand-in for Rg.Plugins.Popup: the page shown over the current page through PopupNavigation.
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Interfaces.Animations;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    /// <summary>
    /// A content page pushed onto <see cref="PopupNavigation.Instance"/> instead of the navigation
    /// stack. It draws nothing of its own; the host reports taps outside the content through
    /// <see cref="SendBackgroundClick"/>.
    /// </summary>
    public class PopupPage : ContentPage
    {
        #region BindableProperties

        public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty = BindableProperty.Create(
            nameof(CloseWhenBackgroundIsClicked),
            typeof(bool),
            typeof(PopupPage),
            true);

        public static readonly BindableProperty AnimationProperty = BindableProperty.Create(
            nameof(Animation),
            typeof(IPopupAnimation),
            typeof(PopupPage),
            default(IPopupAnimation));

        #endregion

        #region Public Properties

        /// <summary>
        /// When true, a tap on the background pops this page.
        /// </summary>
        public bool CloseWhenBackgroundIsClicked
        {
            get { return (bool)GetValue(CloseWhenBackgroundIsClickedProperty); }
            set { SetValue(CloseWhenBackgroundIsClickedProperty, value); }
        }

        /// <summary>
        /// Runs when the page is pushed and popped; null shows and hides the page at once.
        /// </summary>
        public IPopupAnimation Animation
        {
            get { return (IPopupAnimation)GetValue(AnimationProperty); }
            set { SetValue(AnimationProperty, value); }
        }

        #endregion

        /// <summary>
        /// Called by the host when the user taps outside the content. The page is popped when
        /// <see cref="OnBackgroundClicked"/> returns true and the page is the topmost popup.
        /// </summary>
        public async Task SendBackgroundClick()
        {
            if (!OnBackgroundClicked())
            {
                return;
            }

            if (PopupNavigation.Instance.PopupStack.LastOrDefault() == this)
            {
                await PopupNavigation.Instance.PopAsync();
            }
        }

        /// <summary>
        /// Decides whether a background tap closes the page; by default it follows
        /// <see cref="CloseWhenBackgroundIsClicked"/>.
        /// </summary>
        protected virtual bool OnBackgroundClicked()
        {
            return CloseWhenBackgroundIsClicked;
        }

        /// <summary>
        /// The back key closes the page unless a subclass handles it and returns true.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }
    }
}
