using Gardaria.Employee.Forms.Controls.Loading;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Dialogs
{
    /// <summary>
    /// A popup that covers the screen with the loading animation and a message while work that
    /// must not be interrupted runs; it cannot be closed by a tap outside (nor by the back
    /// button on Android, which leaves it open).
    /// </summary>
    public class LoadingDialog : PopupPage
    {
        private readonly NewLoadingOverlay _overlay;

        public LoadingDialog(string message)
        {
            CloseWhenBackgroundIsClicked = false;
            BackgroundColor = Color.Transparent;
            _overlay = new NewLoadingOverlay
            {
                Text = message,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Content = _overlay;
        }

        /// <summary>
        /// The message shown under the animation.
        /// </summary>
        public string Message
        {
            get => _overlay.Text;
            set => _overlay.Text = value;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _overlay.IsLoading = true;
        }

        protected override void OnDisappearing()
        {
            _overlay.IsLoading = false;
            base.OnDisappearing();
        }

        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}
