/*
 * Code-behind for a card payment form that fits its input limits and card-number format to the
 * chosen card type and keeps the relevant field or error in view. OnAppearing subscribes to the
 * view model's PropertyChanged, resets the static card-number format, attaches max-length
 * behaviors and hooks focus handlers on the card entries. OnDisappearing undoes each of these
 * steps, so the two must stay paired. While the page is shown, ViewModel_PropertyChanged swaps
 * format and limits when the card type changes and scrolls to the error label when an error
 * appears.
 */
namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby
{
    using System;
    using System.ComponentModel;
    using Gardaria.Employee.Forms.Behaviors;
    using Gardaria.Employee.Forms.Controls.Common;
    using Gardaria.Employee.Staff.Entities.Enums;
    using Gardaria.Employee.Staff.Forms.Converters;
    using Gardaria.Employee.Staff.Forms.Pages.Base;
    using Gardaria.Employee.Staff.MVVM.ViewModels.Travels.RequestStandby;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelsPaymentPage : BaseStaffPage
    {

        private const string _alert = "alert.svg";
        private const string _cvv = "cvv.svg";
        private const string _card = "card.svg";
        private const string _checkSelected = "checkboxSelect.svg";
        private const string _checkDeselected = "checkboxDeselect.svg";
        private const string _scanCard = "card-code.svg";
        private const int _maxLengthCardOwnerExpiration = 5;
        /// <summary>
        /// The image file names are exposed as read-only properties that return the constant
        /// strings unchanged.
        /// </summary>
        public string ScanCard => _scanCard;

        public string AlertImage
        {
            get => _alert;
        }

        public string CvvImage
        {
            get => _cvv;
        }


        public string CardImage
        {
            get => _card;
        }

        public string CheckSelectedImage
        {
            get => _checkSelected;
        }

        public string CheckDeselectedImage
        {
            get => _checkDeselected;
        }

        public TravelsPaymentPage() : base()
        {
            this.InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Setup runs only when the data context is a TravelsPaymentViewModel; otherwise
            // nothing is subscribed, and OnDisappearing then skips its cleanup too.
            if (this.BindingContext.DataContext is TravelsPaymentViewModel viewModel)
            {
                viewModel.PropertyChanged += ViewModel_PropertyChanged;
                // The format is set on the converter type rather than on this page, so it is reset
                // here; otherwise an American Express format left from an earlier visit would
                // still apply.
                CardNumberConverter.Format = CardNumberConverter.DefaultFormat;
                // Default limits are card number 19, expiration 5 and CVV 3, the same values the
                // non-Amex branch below restores.
                this.cardNumberEntry.Entry.Behaviors.Add(new MaxLengthValidatorBehavior { MaxLength = 19 });
                this.cardOwnerExpirationEnty.Entry.Behaviors.Add(new MaxLengthValidatorBehavior { MaxLength = 5 });
                this.cardOwnerCVVEntry.Entry.Behaviors.Add(new MaxLengthValidatorBehavior { MaxLength = 3 });
                CardEntryAddEventFocused();
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            if (this.BindingContext.DataContext is TravelsPaymentViewModel viewModel)
            {
                // Undoes each OnAppearing step. Without this, every return to the page would add
                // another handler subscription and another set of length behaviors.
                viewModel.PropertyChanged -= ViewModel_PropertyChanged;
                // Clear removes every behavior on these entries, including any attached elsewhere,
                // not only the max-length ones added here.
                this.cardNumberEntry.Entry.Behaviors.Clear();
                this.cardOwnerExpirationEnty.Entry.Behaviors.Clear();
                this.cardOwnerCVVEntry.Entry.Behaviors.Clear();
                CardEntryDeleteEventFocused();
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.BindingContext.DataContext is TravelsPaymentViewModel viewModel)
            {
                if (e.PropertyName.Equals(nameof(TravelsPaymentViewModel.SelectedCardType)))
                {
                    // Only American Express changes the format and limits; picking another type
                    // afterwards restores the default format and limits. The null
                    // check guards the cast.
                    if (viewModel.SelectedCardType != null && (CardType)viewModel.SelectedCardType.EnumType == CardType.American_Express)
                    {
                        CardNumberConverter.Format = CardNumberConverter.AmexFormat;
                        // Clearing before adding keeps exactly one max-length behavior per entry,
                        // so switching card types back and forth never stacks limits. The
                        // expiration entry keeps its limit of 5 in both branches.
                        this.cardNumberEntry.Entry.Behaviors.Clear();
                        this.cardNumberEntry.Entry.Behaviors.Add(new MaxLengthValidatorBehavior { MaxLength = 17 });
                        this.cardOwnerCVVEntry.Entry.Behaviors.Clear();
                        this.cardOwnerCVVEntry.Entry.Behaviors.Add(new MaxLengthValidatorBehavior { MaxLength = 4 });
                    }
                    else
                    {
                        CardNumberConverter.Format = CardNumberConverter.DefaultFormat;
                        this.cardNumberEntry.Entry.Behaviors.Clear();
                        this.cardNumberEntry.Entry.Behaviors.Add(new MaxLengthValidatorBehavior { MaxLength = 19 });
                        this.cardOwnerCVVEntry.Entry.Behaviors.Clear();
                        this.cardOwnerCVVEntry.Entry.Behaviors.Add(new MaxLengthValidatorBehavior { MaxLength = 3 });
                    }

                }

                // Only a change to true scrolls; hiding the error leaves the scroll position
                // alone.
                if (e.PropertyName.Equals(nameof(TravelsPaymentViewModel.IsShowingErrorMessage)) && viewModel.IsShowingErrorMessage == true)
                {
                    // The scroll is animated and not awaited, so the handler returns before
                    // scrolling finishes.
                    this.ScrollViewPayment.ScrollToAsync(this.AlertErrorLabel, ScrollToPosition.Start, true);
                }
            }
        }

        /// <summary>
        /// Entries the focused.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="FocusEventArgs" /> instance containing the event data.</param>
        private void Entry_Focused(object sender, FocusEventArgs e)
        {
            // The handlers are attached to each control's inner Entry, so this scrolls only when
            // that sender is itself a BaseLineEntry; any other sender is ignored.
            if (sender is BaseLineEntry entry)
            {
                // Moves the focused field to the top of the scroll view with no animation, so it
                // stays visible above the keyboard.
                ScrollViewPayment.ScrollToAsync(entry, ScrollToPosition.Start, false);
            }
        }

        /// <summary>
        /// Cards the entry add event focused.
        /// </summary>
        private void CardEntryAddEventFocused()
        {
            // Hooks the same handler on all five card fields; CardEntryDeleteEventFocused must
            // remove exactly this set.
            this.cardOwnerEntry.Entry.Focused += Entry_Focused;
            this.cardTypeEntry.Entry.Focused += Entry_Focused;
            this.cardNumberEntry.Entry.Focused += Entry_Focused;
            this.cardOwnerCVVEntry.Entry.Focused += Entry_Focused;
            this.cardOwnerExpirationEnty.Entry.Focused += Entry_Focused;
        }

        /// <summary>
        /// Cards the entry delete event focused.
        /// </summary>
        private void CardEntryDeleteEventFocused()
        {
            this.cardOwnerEntry.Entry.Focused -= Entry_Focused;
            this.cardTypeEntry.Entry.Focused -= Entry_Focused;
            this.cardNumberEntry.Entry.Focused -= Entry_Focused;
            this.cardOwnerCVVEntry.Entry.Focused -= Entry_Focused;
            this.cardOwnerExpirationEnty.Entry.Focused -= Entry_Focused;
        }
    }
}
