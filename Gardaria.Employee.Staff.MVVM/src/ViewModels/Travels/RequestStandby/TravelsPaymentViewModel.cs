/*
 * Drives the payment step of a standby travel request. The user picks a card type from a fixed
 * list and types the card data. On confirmation the inputs are validated and turned into a
 * PaymentCard, which is written to the shared StandbyRequestBuilderModel. That builder then
 * produces the request, which is saved or updated before moving to the confirmation screen. The
 * builder arrives through Prepare and is shared with the other view models registered in its
 * ViewModels list; the displayed totals are computed from its flights and passengers. Each card
 * field setter clears its own error text, while validation fills those error properties by name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.ViewModels;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.Extensions;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.MVVM.IViewModels.Travels.RequestStandby;
using Gardaria.Employee.Staff.MVVM.Models;
using Gardaria.Employee.Staff.MVVM.Models.Travels;
using Gardaria.Employee.Staff.MVVM.Models.Travels.Card;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels.Booking;
using Gardaria.Employee.Staff.Resources;
using AppResources = Gardaria.Employee.Staff.Resources.AppResources;
using Gardaria.Employee.Staff.Services;
using Gardaria.Employee.Staff.Travels.Api.Entities.Request;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;
using Xamarin.Forms;
using CardTypeEnum = Gardaria.Employee.Staff.Entities.Enums.CardType;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Travels.RequestStandby
{
    public class TravelsPaymentViewModel : BaseStaffViewModel, ITravelsPaymentViewModel, IMvxViewModel<StandbyRequestBuilderModel>
    {
        /// <summary>
        /// Written into each failing field's error property; there are no field-specific messages.
        /// </summary>
        private const string DefaultInputErrorMessage = "Error";

        private const string CardNumberValidationRegex = @"^.*$";
        /// <summary>
        /// Three or four digits; the exact count is narrowed by CheckCardCvvLength according to the
        /// selected card type.
        /// </summary>
        private const string CardCvvValidationRegex = @"^\d{3,4}$";
        /// <summary>
        /// Month 01-12 with a leading zero, a slash and two year digits: "07/27" passes, while
        /// "7/27" and "13/27" fail.
        /// </summary>
        private const string CardExpirationValidationRegex = @"^(1[0-2]|0[1-9])\/\d{2}$";

        private readonly IManagementTravels _managementTravels;

        /// <summary>
        /// Read-only; its backing field is set only by the AlertTextErrorMessage setter.
        /// </summary>
        public bool IsShowingErrorMessage => _isShowingErrorMessage;

        /// <summary>
        /// Fixed choices offered by the card type picker, in this order; UpdateCard compares
        /// selections against these instances by reference.
        /// </summary>
        private static readonly IEnumerable<SelectionType> CardTypes = new[]
        {
            new SelectionType(CardTypeEnum.VISA, AppResources.Travels_CardType_Visa),
            new SelectionType(CardTypeEnum.VISA_ELECTRON_DEBIT, AppResources.Travels_CardType_VisaElectronDebit),
            new SelectionType(CardTypeEnum.MASTERCARD, AppResources.Travels_CardType_MasterCard),
            new SelectionType(CardTypeEnum.MASTERCARD_DEBIT, AppResources.Travels_CardType_MasterCardDebit),
            new SelectionType(CardTypeEnum.AMERICAN_EXPRESS, AppResources.Travels_CardType_AmericanExpress)
        };

        private StandbyRequestBuilderModel _inputParameter;

        private bool _isShowingErrorMessage;

        private bool _isCollaborationToggled;

        public bool IsCollaborationToggled
        {
            get => _isCollaborationToggled;
            set => SetProperty(ref _isCollaborationToggled, value);
        }

        private bool _isNotEditingBooking;

        public bool IsNotEditingBooking
        {
            get => _isNotEditingBooking;
            set => SetProperty(ref _isNotEditingBooking, value);
        }

        /// <summary>
        /// Only checks that the fields are present, not their format, and card owner is not
        /// required. Every card field setter raises a change for this property, so the continue
        /// command's enabled state follows typing.
        /// </summary>
        public bool IsContinueEnabled
        {
            get
            {
                if (string.IsNullOrEmpty(CardControlCode))
                {
                    return false;
                }
                if (string.IsNullOrEmpty(CardExpiration))
                {
                    return false;
                }
                if (string.IsNullOrEmpty(CardNumber))
                {
                    return false;
                }
                if (string.IsNullOrEmpty(CardType))
                {
                    return false;
                }

                return true;
            }
        }

        private string _cardType;

        /// <summary>
        /// Holds the display title of the selected card type, normally set through
        /// SelectedCardType; each change clears the old validation message for the field.
        /// </summary>
        public string CardType
        {
            get => _cardType ?? string.Empty;
            set
            {
                SetProperty(ref _cardType, value);
                CardTypeError = string.Empty;
                RaisePropertyChanged(nameof(IsContinueEnabled));
            }
        }

        private string _cardNumber;

        public string CardNumber
        {
            get => _cardNumber ?? string.Empty;
            set
            {
                SetProperty(ref _cardNumber, value);
                CardNumberError = string.Empty;
                RaisePropertyChanged(nameof(IsContinueEnabled));
            }
        }

        private string _cardOwner;

        public string CardOwner
        {
            get => _cardOwner ?? string.Empty;
            set
            {
                SetProperty(ref _cardOwner, value);
                CardOwnerError = string.Empty;
                RaisePropertyChanged(nameof(IsContinueEnabled));
            }
        }

        private string _cardExpiration;

        public string CardExpiration
        {
            get => _cardExpiration ?? string.Empty;
            set
            {
                SetProperty(ref _cardExpiration, value);
                CardExpirationError = string.Empty;
                RaisePropertyChanged(nameof(IsContinueEnabled));
            }
        }

        private string _cardControlCode;

        public string CardControlCode
        {
            get => _cardControlCode ?? string.Empty;
            set
            {
                SetProperty(ref _cardControlCode, value);
                CardControlCodeError = string.Empty;
                RaisePropertyChanged(nameof(IsContinueEnabled));
            }
        }

        private string _alertTextErrorMessage;

        public string AlertTextErrorMessage
        {
            get => _alertTextErrorMessage;
            protected set
            {
                SetProperty(ref _alertTextErrorMessage, value);
                // The showing flag follows the message: null, empty or whitespace hides it, so
                // GoConfirmation hides the alert by assigning null.
                SetProperty(ref _isShowingErrorMessage, !string.IsNullOrWhiteSpace(value), nameof(IsShowingErrorMessage));
            }
        }

        private string _cardTypeError;

        public string CardTypeError
        {
            get => _cardTypeError ?? string.Empty;
            protected set => SetProperty(ref _cardTypeError, value);
        }

        private string _cardNumberError;

        public string CardNumberError
        {
            get => _cardNumberError ?? string.Empty;
            protected set => SetProperty(ref _cardNumberError, value);
        }

        private string _cardOwnerError;

        public string CardOwnerError
        {
            get => _cardOwnerError ?? string.Empty;
            protected set => SetProperty(ref _cardOwnerError, value);
        }

        private string _cardExpirationError;

        public string CardExpirationError
        {
            get => _cardExpirationError ?? string.Empty;
            protected set => SetProperty(ref _cardExpirationError, value);
        }

        private string _cardControlCodeError;

        public string CardControlCodeError
        {
            get => _cardControlCodeError ?? string.Empty;
            protected set => SetProperty(ref _cardControlCodeError, value);
        }

        /// <summary>
        /// Both amount texts read from the builder model stored in Prepare, which raises their
        /// change notifications.
        /// </summary>
        public string InKindRetributionPerPax => CalculateInKindRetributionPerPax() ?? string.Empty;

        /// <summary>
        /// Title and summary come from the collaboration data in the builder's user data.
        /// </summary>
        public string SolidaryCollaborationTitle => _inputParameter.UserData.SolidaryCollaboration.Title ?? string.Empty;

        public string SolidaryCollaborationResume => _inputParameter.UserData.SolidaryCollaboration.Resumen ?? string.Empty;

        private SelectionType _selectedCardType;

        public SelectionType SelectedCardType
        {
            get => _selectedCardType;
            set
            {
                SetProperty(ref _selectedCardType, value);
                // Copying the title into CardType also clears CardTypeError and refreshes
                // IsContinueEnabled through that setter.
                CardType = SelectedCardType.Title;
            }
        }

        public string TotalAmount => CalculateTotalAmount() ?? string.Empty;

        public IMvxAsyncCommand CmdGoTravelsCVVExplanation =>
            new MvxAsyncCommand(GoTravelsCVVExplanation, () => !IsBusy);

        public IMvxAsyncCommand CmdGoTravelsCardSelection =>
            new MvxAsyncCommand(GoTravelsCardSelection, () => !IsBusy);

        public IMvxAsyncCommand CmdGoSolidaryCollaboration =>
            new MvxAsyncCommand(GoSolidaryCollaboration, () => !IsBusy);

        /// <summary>
        /// Enabled only when all required card fields are non-empty, unlike the other commands,
        /// which depend on IsBusy.
        /// </summary>
        public IMvxAsyncCommand CmdGoConfirmation =>
            new MvxAsyncCommand(GoConfirmation, () => IsContinueEnabled);

        public IMvxAsyncCommand CmdSaveTravelsRequest =>
        new MvxAsyncCommand(DoSaveTravelsRequest, () => !IsBusy);

        /// <summary>
        /// The management service is resolved from the MvvmCross IoC container at construction.
        /// </summary>
        public TravelsPaymentViewModel()
        {
            _managementTravels = Mvx.IoCProvider.Resolve<IManagementTravels>();
        }

        /// <summary>
        /// Registers this instance in the builder's ViewModels list, undone in DoCloseAsync. It
        /// also raises the computed amount and collaboration texts, because they read from the
        /// builder stored here.
        /// </summary>
        public void Prepare(StandbyRequestBuilderModel parameter)
        {
            parameter.ViewModels.Add(this);
            _inputParameter = parameter;

            IsNotEditingBooking = !_inputParameter.IsEditingBooking;
            RaisePropertiesChanged(
                nameof(InKindRetributionPerPax), nameof(TotalAmount),
            nameof(SolidaryCollaborationTitle), nameof(SolidaryCollaborationResume)
            );
        }

        protected override Task DoCloseAsync()
        {
            // Undoes the registration made in Prepare so the shared builder no longer lists this
            // instance.
            if (_inputParameter.ViewModels.Contains(this))
            {
                _inputParameter.ViewModels.Remove(this);
            }

            return base.DoCloseAsync();
        }

        protected virtual Task GoTravelsCVVExplanation()
        {
            return _navigationService.Navigate<TravelsCvvExplanationViewModel>();
        }

        /// <summary>
        /// Passes the builder's collaboration data to the detail screen.
        /// </summary>
        protected virtual Task GoSolidaryCollaboration()
        {
            return _navigationService.Navigate<TravelsSolidaryCollaborationViewModel, SolidaryCollaboration>(_inputParameter.UserData.SolidaryCollaboration);
        }

        /// <summary>
        /// Saves the request as built so far, passing true to GetSaveUpdateRequest where
        /// GoConfirmation passes false. It then returns to the bookings list and shows a toast; the
        /// toast follows only a save and navigation that completed.
        /// </summary>
        private async Task DoSaveTravelsRequest()
        {
            await TryRun(async () =>
            {
                if (!CanPerformApiOperation(true))
                {
                    return;
                }
                var coRequest = _inputParameter.GetSaveUpdateRequest(true);

                await _managementTravels.SaveUpdateRequest(coRequest);
                await GoMyBookings();
                _snackBarService.ShowSnack(_translationService.Translate("Travels_Save_Booking_Request_Toast"));
            },
            false, true);
        }

        /// <summary>
        /// Opens the shared selection screen with one item per card type and at most one
        /// selectable. When the screen returns with no selected item, the current card data stays
        /// as it was.
        /// </summary>
        private async Task GoTravelsCardSelection()
        {
            var InputParameter = new Employee.MVVM.ViewModels.SelectionViewModel.InputParameter
            {
                ItemList = CardTypes.Select(i => new Employee.MVVM.ViewModels.SelectionViewModel.ListItem
                {
                    Value = i,
                    Caption = i.Title
                }).ToList(),
                MaxSelectedItems = 1,
                Title = AppResources.Travels_Card_Kind
            };

            var resultList = await _navigationService.Navigate<Employee.MVVM.ViewModels.SelectionViewModel, Employee.MVVM.ViewModels.SelectionViewModel.InputParameter, List<Employee.MVVM.ViewModels.SelectionViewModel.ListItem>>(InputParameter);

            var lastSelectedItem = resultList.FirstOrDefault(x => x.IsSelected);
            if (lastSelectedItem != null)
            {
                UpdateCard(lastSelectedItem);
            }
        }

        private async Task GoConfirmation()
        {
            if (!CanPerformApiOperation(true))
            {
                return;
            }

            // Clearing the alert also hides it, so an earlier failure is not left showing while
            // this attempt runs.
            AlertTextErrorMessage = null;

            await TryRun(async () =>
            {
                // On invalid input the alert is set, and the throw stops the work inside TryRun
                // before the builder is changed or anything is sent.
                if (!CheckInputInfo())
                {
                    AlertTextErrorMessage = AppResources.Travels_Alert_Payment_Page_Title;
                    throw new ArgumentException(AlertTextErrorMessage);
                }

                var coPayment = GetPaymentCard();

                // The card and the collaboration choice must be stored on the builder before
                // GetSaveUpdateRequest, which builds the request from it.
                _inputParameter.Card = coPayment;
                _inputParameter.IsCollaborationSelected = IsCollaborationToggled;

                var coRequest = _inputParameter.GetSaveUpdateRequest(false);
                if (_inputParameter.IsEditingBooking)
                {
                    // When editing, the existing request id from the builder is parsed as a Guid
                    // and the update call is used; otherwise the save call is made.
                    coRequest.Id = new Guid(_inputParameter.RequestId);
                    await _managementTravels.UpdateRequest(coRequest);
                } else
                {
                    await _managementTravels.SaveUpdateRequest(coRequest);
                }

                await _navigationService.Navigate<TravelsConfirmationViewModel, StandbyRequestBuilderModel>(_inputParameter);

            }, false, true);
        }

        /// <summary>
        /// Pops back to the main travels page first, then pushes the bookings list on top of it.
        /// </summary>
        protected async Task GoMyBookings()
        {
            await _navigationService.PopToViewModel<MainTravelsViewModel>();
            await _navigationService.Navigate<BookingListViewModel>();
        }

        /// <summary>
        /// Clears number and CVV when the type changes while a number is present, or whenever a CVV
        /// is present, even if the same type is picked again. For example, switching from Visa to
        /// American Express with CVV "123" empties both fields, so the old CVV is not checked
        /// against the new 4-digit rule. The extra RaisePropertyChanged calls notify the view even
        /// when SetProperty saw no change.
        /// </summary>
        private void UpdateCard(Employee.MVVM.ViewModels.SelectionViewModel.ListItem result)
        {
            if (result.Value is SelectionType newSelectedCardType)
            {
                if ((!ReferenceEquals(SelectedCardType, newSelectedCardType) && !string.IsNullOrWhiteSpace(CardNumber))
                    || !string.IsNullOrWhiteSpace(CardControlCode))
                {
                    CardNumber = string.Empty;
                    RaisePropertyChanged(nameof(CardNumber));

                    CardControlCode = string.Empty;
                    RaisePropertyChanged(nameof(CardControlCode));
                }
                SelectedCardType = newSelectedCardType;
            }
        }

        private bool CheckInputInfo()
        {
            // All four checks run before counting, with no short-circuit, so every field's error
            // text is refreshed at once. For example, a missing type and a bad expiry give two
            // failures, and both fields show the error.
            var isCorrectCardType = CheckCardTypeInput();
            var isCorrectCardNumber = RegexCheckValueEntry(CardNumber, CardNumberValidationRegex, nameof(CardNumberError), DefaultInputErrorMessage);
            var isCorrectCardControlCode = RegexCheckValueEntry(CardControlCode, CardCvvValidationRegex, nameof(CardControlCodeError), DefaultInputErrorMessage, CheckCardCvvLength);
            var isCorrectCardExpiration = RegexCheckValueEntry(CardExpiration, CardExpirationValidationRegex, nameof(CardExpirationError), DefaultInputErrorMessage);

            var errorCount = new[] { isCorrectCardType, isCorrectCardNumber, isCorrectCardControlCode, isCorrectCardExpiration }
                .Count(c => !c);
            return errorCount == 0;
        }

        private bool CheckCardTypeInput()
        {
            var isCorrect = SelectedCardType != null;

            CardTypeError = isCorrect ? string.Empty : DefaultInputErrorMessage;
            return isCorrect;
        }

        /// <summary>
        /// Looks up the error property by name and writes either the error text or an empty string
        /// into it. A value passes only if it is not null or whitespace, matches the pattern and
        /// passes the optional extra check; a null furtherCheck counts as passed.
        /// </summary>
        private bool RegexCheckValueEntry(string value, string regex, string errorPropertyName, string errorMessage = "Error", Func<string, bool> furtherCheck = null)
        {
            var errorProperty = GetType().GetProperty(errorPropertyName);

            var regexObj = new Regex(regex, RegexOptions.ExplicitCapture);

            var isCorrect = !string.IsNullOrWhiteSpace(value) && regexObj.IsMatch(value) && (furtherCheck?.Invoke(value) ?? true);

            var error = isCorrect ? string.Empty : errorMessage;

            errorProperty.SetValue(this, error);
            // Raised explicitly because SetProperty in the error setter notifies only when the
            // text actually changes.
            RaisePropertyChanged(errorPropertyName);

            return isCorrect;
        }

        /// <summary>
        /// American Express needs exactly 4 digits and every other type needs 3. So "1234" passes
        /// for American Express but fails for Visa, even though the pattern allows both lengths.
        /// With no selected type, the CVV fails.
        /// </summary>
        private bool CheckCardCvvLength(string cvv)
        {
            if (SelectedCardType == null)
            {
                return false;
            }
            var cardType = (CardType)SelectedCardType.EnumType;

            var requiredLength = cardType == CardTypeEnum.AMERICAN_EXPRESS ? 4 : 3;

            return cvv.Length == requiredLength;
        }

        /// <summary>
        /// Runs only after CheckInputInfo has passed, so the expiry matches MM/yy and a card type
        /// is selected.
        /// </summary>
        private PaymentCard GetPaymentCard()
        {
            var cultureInfo = CultureInfo.CurrentCulture;
            // With a two-digit year limit of 2050, "07/27" parses to July 2027 and "07/51" to
            // 1951. Month is then the unpadded "7", while Year stays numeric.
            cultureInfo.Calendar.TwoDigitYearMax = 2050;
            var parsedExpiration = DateTime.ParseExact(CardExpiration, "MM'/'yy", cultureInfo);

            return new PaymentCard
            {
                Number = CardNumber,
                Type = ((CardType)SelectedCardType.EnumType).ToString(),
                Month = parsedExpiration.Month.ToString(),
                Year = parsedExpiration.Year,
                ControlNumber = CardControlCode
            };
        }

        /// <summary>
        /// Uses the inbound in-kind amount whenever an inbound flight is present, otherwise the
        /// outbound one, formatted with the euro amount resource.
        /// </summary>
        private string CalculateInKindRetributionPerPax()
        {
            var inKindAmountPerPax =
            (_inputParameter.InboundFlight != null)
                ? _inputParameter.InboundPaymentInKind
                : _inputParameter.OutboundPaymentInKind;

            return string.Format(AppResources.Amount_Euro, inKindAmountPerPax);
        }

        private string CalculateTotalAmount()
        {
            // Example: outbound 100 and a round-trip inbound 80 give 180 per passenger. With three
            // passengers, one of them classed INFANT_NOT_SEAT, two count, so the total is 360. A
            // null passenger list yields 0.
            double totalPricePerPax = _inputParameter.OutboundFlight.PricePerPax;
            // For ROUNDTRIP a missing InboundFlight adds nothing, as the in-kind amount above
            // allows it to be null.
            if (_inputParameter.FlightType == FlightType.ROUNDTRIP)
            {
                totalPricePerPax += _inputParameter.InboundFlight?.PricePerPax ?? 0;
            }

            var totalPax = 0;
            if (_inputParameter.Passengers != null)
            {
                // Age is judged at the outbound departure date, and infants without a seat are
                // left out of the paying count.
                totalPax = _inputParameter.Passengers.Count(b =>
                BeneficiaryExtended.ConvertAgeToBeneficiaryTypeEnum(b.Birthday, _inputParameter.OutboundFlight.Departure) != BeneficiaryType.INFANT_NOT_SEAT);
            }

            var final = totalPricePerPax * totalPax;

            return string.Format(AppResources.Amount_Euro, final);
        }
    }
}
