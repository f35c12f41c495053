/*
 * Shows a popup carousel of walkthrough items with one button that moves forward one slide at a
 * time and, on the last slide, turns into a finish button that closes the popup. The caller sets
 * the list, button texts and dismiss callback before the page appears. OnAppearing binds the
 * carousel and subscribes to position changes, which restyle the button, and OnDisappearing
 * unsubscribes. Closing runs OnDismiss before the popup is popped.
 */
using MvvmCross.Commands;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Gardaria.Employee.MVVM.Models.Walkthrough;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WalkthroughPage : PopupPage
    {
        public ObservableCollection<IWalkthroughItem> WalkthroughList { get; set; }
        public string PageTitle { get; set; }
        public string ContinueButtonText { get; set; }
        public string FinalizeButtonText { get; set; }
        public Action OnDismiss { get; set; }

        /// <summary>
        /// A new command is built on each read; the dismiss callback runs before the animated pop
        /// starts.
        /// </summary>
        public MvxAsyncCommand CloseCommand => new MvxAsyncCommand(async () =>
        {
            OnDismiss?.Invoke();
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true).ConfigureAwait(false);
        });

        bool IsLastElement
        {
            get
            {
                // With three items the last position is 2, so this is true only when the carousel
                // shows the final item.
                return carouselView.Position == WalkthroughList.Count() - 1;
            }
        }

        public WalkthroughPage()
        {
            try
            {
                InitializeComponent();

                NavigationPage.SetHasNavigationBar(this, false);
                BackgroundColor = Color.Transparent;
            }
            catch (Exception)
            {
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Styled here because the position event fires only on a change, so the first slide
            // would otherwise keep the default look.
            ChangeButtonStyle();
            carouselView.ItemsSource = WalkthroughList;

            // Removed again in OnDisappearing so repeated appearances don't stack handlers.
            carouselView.PositionChanged += CarouselViewPositionChanged;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            carouselView.PositionChanged -= CarouselViewPositionChanged;
        }

        public async void CloseModal(object sender, EventArgs e)
        {
            await CloseCommand.ExecuteAsync();
        }

        void CarouselViewPositionChanged(object sender, PositionChangedEventArgs e)
        {
            ChangeButtonStyle();
        }

        public void DoNextPosition(object sender, EventArgs e)
        {
            // On the final slide the button closes the popup instead of advancing.
            if (IsLastElement)
            {
                CloseModal(sender, e);

                return;
            }

            carouselView.Position++;
        }

        void ChangeButtonStyle()
        {
            if (IsLastElement)
            {
                ButtonNext.Text = FinalizeButtonText;
                ButtonNext.BorderColor = Color.FromHex("FFFFCC00");
                ButtonNext.BackgroundColor = Color.FromHex("FFFFCC00");
                ButtonNext.TextColor = Color.Black;
            }
            else
            {
                ButtonNext.Text = ContinueButtonText; 
                ButtonNext.BorderColor = Color.White;
                ButtonNext.BackgroundColor = Color.Transparent;
                ButtonNext.TextColor = Color.White;
            }
        }
    }
}
