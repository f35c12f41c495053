using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Validation;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.MVVM.IViewModels.Travels.RequestStandby;
using Gardaria.Employee.Staff.MVVM.Models;
using Gardaria.Employee.Staff.MVVM.Models.Enums;
using Gardaria.Employee.Staff.MVVM.Models.Travels;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Resources;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;
using CommonResources = Gardaria.Employee.Resources.AppResources;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Travels.RequestStandby
{
    /// <summary>
    /// Passengers step of a standby request. It shares one StandbyRequestBuilderModel with the other
    /// steps: the employee ticks beneficiaries, adds other passengers and gives the contact details,
    /// which are written to the model's Passengers and ContactData before the payment step, or saved
    /// back to the booking being edited.
    /// </summary>
    public class TravelsPaxViewModel : BaseStaffViewModel, ITravelsPaxViewModel, IMvxViewModel<StandbyRequestBuilderModel>
    {
        #region Private Variables

        private readonly IManagementTravels _managementTravels;
        private readonly IMessagingCenterService _messaging;

        private readonly IsNotNullOrEmptyRule<string> _requiredRule = new IsNotNullOrEmptyRule<string> { ValidationMessage = CommonResources.Form_Required_Field_Message };
        private readonly EmailRule<string> _emailRule = new EmailRule<string> { ValidationMessage = CommonResources.Form_General_Invalid_Error };

        /// <summary>
        /// The international codes the uniform order form offers, each with the rule the number
        /// after it must pass there.
        /// </summary>
        private readonly Dictionary<string, IValidationRule<string>> _phoneRules = new Dictionary<string, IValidationRule<string>>
        {
            ["+34"] = new ES_PhoneNumberRule<string> { ValidationMessage = CommonResources.Form_General_Invalid_Error },
            ["+33"] = new FR_PhoneNumberRule<string> { ValidationMessage = CommonResources.Form_General_Invalid_Error },
            ["+39"] = new IT_PhoneNumberRule<string> { ValidationMessage = CommonResources.Form_General_Invalid_Error }
        };

        private StandbyRequestBuilderModel _inputParameter;

        #endregion

        #region Public Variables

        private ObservableCollection<BeneficiaryExtended> _beneficiaries = new ObservableCollection<BeneficiaryExtended>();

        /// <summary>
        /// The employee's beneficiaries; with none, a single empty cell keeps the row (and the
        /// reminder to add beneficiaries) on screen.
        /// </summary>
        public ObservableCollection<BeneficiaryExtended> Beneficiaries
        {
            get => _beneficiaries;
            private set => SetProperty(ref _beneficiaries, value);
        }

        private ObservableCollection<BeneficiaryExtended> _otherPassengers = new ObservableCollection<BeneficiaryExtended>();

        /// <summary>
        /// Passengers who are not beneficiaries, followed by the cell that adds a new one.
        /// </summary>
        public ObservableCollection<BeneficiaryExtended> OtherPassengers
        {
            get => _otherPassengers;
            private set => SetProperty(ref _otherPassengers, value);
        }

        private ContactData _contactData;

        public ContactData ContactData
        {
            get => _contactData;
            private set
            {
                if (_contactData != null)
                {
                    _contactData.PropertyChanged -= ContactData_PropertyChanged;
                }
                SetProperty(ref _contactData, value);
                if (_contactData != null)
                {
                    _contactData.PropertyChanged += ContactData_PropertyChanged;
                }
            }
        }

        private string _emailError;

        public string EmailError
        {
            get => _emailError ?? string.Empty;
            private set
            {
                SetProperty(ref _emailError, value);
                RaisePropertyChanged(nameof(IsErrorDialogVisible));
            }
        }

        private string _phoneError;

        public string PhoneError
        {
            get => _phoneError ?? string.Empty;
            private set
            {
                SetProperty(ref _phoneError, value);
                RaisePropertyChanged(nameof(IsErrorDialogVisible));
            }
        }

        /// <summary>
        /// True while a contact field shows an error; the page then scrolls the errors into view.
        /// </summary>
        public bool IsErrorDialogVisible => !string.IsNullOrEmpty(EmailError) || !string.IsNullOrEmpty(PhoneError);

        /// <summary>
        /// Needs at least one ticked passenger and both contact fields filled in; their format is
        /// checked when continuing.
        /// </summary>
        public bool IsContinueButtonEnabled => SelectedPassengers.Any()
            && !string.IsNullOrWhiteSpace(ContactData?.Email)
            && !string.IsNullOrWhiteSpace(ContactData?.Phone);

        /// <summary>
        /// Each passenger who is not a beneficiary uses one of the employee's guest standbys, so no
        /// more can be added once they are all taken.
        /// </summary>
        public bool CanAddPassenger => AddedPassengers.Count() < (_inputParameter?.UserData?.AvailableStandByGuest ?? 0);

        public string TotalAmount => CalculateTotalAmount() ?? string.Empty;

        #endregion

        #region Commands

        public IMvxCommand<BeneficiaryExtended> CmdSelectBeneficiaries =>
            new MvxCommand<BeneficiaryExtended>(SelectBeneficiary, _ => !IsBusy);

        public IMvxCommand<BeneficiaryExtended> CmdSelectedOtherPassengers =>
            new MvxAsyncCommand<BeneficiaryExtended>(SelectOtherPassenger, _ => !IsBusy);

        public IMvxAsyncCommand CmdContinue =>
            new MvxAsyncCommand(DoContinue, () => !IsBusy && IsContinueButtonEnabled);

        #endregion

        public TravelsPaxViewModel()
        {
            _managementTravels = Mvx.IoCProvider.Resolve<IManagementTravels>();
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
        }

        #region Prepare

        public void Prepare(StandbyRequestBuilderModel parameter)
        {
            // Registered so that saving an edited booking can close every screen of the flow at
            // once; DoCloseAsync removes it again.
            parameter.ViewModels.Add(this);
            _inputParameter = parameter;

            // A new request starts from the employee's own e-mail and mobile; an edited one keeps
            // the details it was sent with.
            ContactData = parameter.ContactData ?? new ContactData
            {
                Email = parameter.UserData?.Email,
                Phone = parameter.UserData?.MobilePhone
            };

            LoadPassengers();
            RaisePropertiesChanged(nameof(TotalAmount), nameof(CanAddPassenger), nameof(IsContinueButtonEnabled));
        }

        #endregion

        #region Close

        protected override Task DoCloseAsync()
        {
            if (_inputParameter != null && _inputParameter.ViewModels.Contains(this))
            {
                _inputParameter.ViewModels.Remove(this);
            }

            return base.DoCloseAsync();
        }

        #endregion

        #region Tasks

        private IEnumerable<BeneficiaryExtended> SelectedPassengers =>
            Beneficiaries.Concat(OtherPassengers)
                .Where(p => p.TypeOfBeneficiary == PassengerCellType.BeneficiaryPassengerExtended && p.IsBeneficiarySelected);

        private IEnumerable<BeneficiaryExtended> AddedPassengers =>
            OtherPassengers.Where(p => p.TypeOfBeneficiary == PassengerCellType.BeneficiaryPassengerExtended);

        /// <summary>
        /// Beneficiaries already on the request come back ticked; passengers on it who are not
        /// beneficiaries (IsNewBeneficiary) go to the other passengers list.
        /// </summary>
        private void LoadPassengers()
        {
            var current = _inputParameter.Passengers?.ToList() ?? new List<BeneficiaryExtended>();

            var beneficiaries = (_inputParameter.UserData?.Beneficiaries ?? new Beneficiary[0])
                .Select(b => new BeneficiaryExtended(b)
                {
                    IsBeneficiarySelected = current.Any(p => !p.IsNewBeneficiary && IsSamePerson(p.Value, b))
                })
                .ToList();
            if (!beneficiaries.Any())
            {
                beneficiaries.Add(new BeneficiaryExtended(passengerCellTypeEnum: PassengerCellType.BeneficiaryPassengerEmpty));
            }

            var others = current.Where(p => p.IsNewBeneficiary).ToList();
            others.Add(new BeneficiaryExtended(passengerCellTypeEnum: PassengerCellType.BeneficiaryPassengerAddNewPax));

            foreach (var passenger in beneficiaries.Concat(others))
            {
                SetBeneficiaryType(passenger);
            }

            Beneficiaries = new ObservableCollection<BeneficiaryExtended>(beneficiaries);
            OtherPassengers = new ObservableCollection<BeneficiaryExtended>(others);
        }

        private void SelectBeneficiary(BeneficiaryExtended beneficiary)
        {
            if (beneficiary?.TypeOfBeneficiary != PassengerCellType.BeneficiaryPassengerExtended)
            {
                return;
            }

            beneficiary.IsBeneficiarySelected = !beneficiary.IsBeneficiarySelected;
            RaisePropertiesChanged(nameof(TotalAmount), nameof(IsContinueButtonEnabled));
        }

        /// <summary>
        /// The add cell opens the new passenger form (while guest standbys remain) and appends the
        /// passenger it returns, ticked, before the add cell; any other cell toggles its passenger.
        /// </summary>
        private async Task SelectOtherPassenger(BeneficiaryExtended passenger)
        {
            if (passenger == null || passenger.TypeOfBeneficiary == PassengerCellType.BeneficiaryPassengerEmpty)
            {
                return;
            }

            if (passenger.TypeOfBeneficiary == PassengerCellType.BeneficiaryPassengerExtended)
            {
                passenger.IsBeneficiarySelected = !passenger.IsBeneficiarySelected;
                RaisePropertiesChanged(nameof(TotalAmount), nameof(IsContinueButtonEnabled));
                return;
            }

            if (!CanAddPassenger)
            {
                return;
            }

            var newPassenger = await _navigationService.Navigate<TravelsAddNewPaxViewModel, BoundFlight, BeneficiaryExtended>(_inputParameter.OutboundFlight);
            if (newPassenger == null)
            {
                return;
            }

            SetBeneficiaryType(newPassenger);
            OtherPassengers.Insert(OtherPassengers.IndexOf(passenger), newPassenger);
            // The page sizes the passengers grid when this property is raised.
            RaisePropertiesChanged(nameof(OtherPassengers), nameof(CanAddPassenger), nameof(TotalAmount), nameof(IsContinueButtonEnabled));
        }

        private async Task DoContinue()
        {
            if (!ValidateContactData())
            {
                return;
            }

            await TryRun(async () =>
            {
                _inputParameter.Passengers = SelectedPassengers.ToList();
                _inputParameter.ContactData = ContactData;

                if (_inputParameter.IsEditingBooking)
                {
                    await _managementTravels.SaveTravelRequestToDb(_inputParameter.GetBuilderDto());
                    await CloseViewModelsStack(_inputParameter.ViewModels);
                    // Sent after the flow's screens are closed so the booking detail screen reloads
                    // the saved request.
                    _messaging.Send("LoadDetailBookingFromDb", "LoadDetailBookingFromDb");
                }
                else
                {
                    await _navigationService.Navigate<TravelsPaymentViewModel, StandbyRequestBuilderModel>(_inputParameter);
                }
            }, false, true);
        }

        /// <summary>
        /// Both fields are checked, so each shows its own error at the same time.
        /// </summary>
        private bool ValidateContactData()
        {
            EmailError = CheckField(ContactData?.Email, _emailRule);
            // As the uniform order form checks a phone: its international code picks the country's
            // rule, which checks the number after it; a phone with no known code is refused.
            var phone = ContactData?.Phone?.Replace(" ", string.Empty);
            var code = _phoneRules.Keys.FirstOrDefault(key => phone?.StartsWith(key, StringComparison.Ordinal) == true);
            PhoneError = code != null ? CheckField(phone.Substring(code.Length), _phoneRules[code])
                : _requiredRule.Check(phone) ? CommonResources.Form_General_Invalid_Error : _requiredRule.ValidationMessage;
            return !IsErrorDialogVisible;
        }

        private string CheckField(string value, Gardaria.Employee.Services.Validation.IValidationRule<string> formatRule)
        {
            if (!_requiredRule.Check(value))
            {
                return _requiredRule.ValidationMessage;
            }

            return formatRule.Check(value.Trim()) ? string.Empty : formatRule.ValidationMessage;
        }

        private void ContactData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Editing a field clears its error until the next attempt to continue.
            if (e.PropertyName == nameof(Models.Travels.ContactData.Email))
            {
                EmailError = string.Empty;
            }
            else if (e.PropertyName == nameof(Models.Travels.ContactData.Phone))
            {
                PhoneError = string.Empty;
            }

            RaisePropertyChanged(nameof(IsContinueButtonEnabled));
        }

        /// <summary>
        /// Age bands are measured on the outbound departure, as on the confirmation screen.
        /// </summary>
        private void SetBeneficiaryType(BeneficiaryExtended passenger)
        {
            passenger.BeneficiaryType = passenger.ConvertDateTimeToBeneficiaryTypeEnum(_inputParameter.DepartureDate);
        }

        private static bool IsSamePerson(Beneficiary a, Beneficiary b)
        {
            return a != null && a.Name == b.Name && a.Surname == b.Surname && a.Document == b.Document;
        }

        /// <summary>
        /// Price per passenger (outbound, plus inbound on a round trip) times the ticked passengers;
        /// lap infants travel free. Example: 100 outbound plus 80 inbound for two adults and a lap
        /// infant gives 180 × 2 = 360.
        /// </summary>
        private string CalculateTotalAmount()
        {
            var outbound = _inputParameter?.OutboundFlight;
            if (outbound == null)
            {
                return null;
            }

            double totalPricePerPax = outbound.PricePerPax;
            if (_inputParameter.FlightType == FlightType.ROUNDTRIP && _inputParameter.InboundFlight != null)
            {
                totalPricePerPax += _inputParameter.InboundFlight.PricePerPax;
            }

            var totalPax = SelectedPassengers.Count(p => p.ConvertDateTimeToBeneficiaryTypeEnum(outbound.Departure) != BeneficiaryType.INFANT_NOT_SEAT);

            return string.Format(AppResources.Amount_Euro, totalPricePerPax * totalPax);
        }

        #endregion
    }
}
