/*
 * Collects a new passenger's name, surname, document and, for a non-adult, a birthdate, and
 * returns them to the caller as a BeneficiaryExtended when saved. Prepare takes the bound flight
 * and stores its departure date as the latest allowed birthdate; the shown age is also measured
 * against that date. Every input setter raises IsSaveButtonEnabled again, and setting a birthdate
 * recomputes AgeString through CalculateAge. Saving closes the screen with the built passenger,
 * and closing any other way returns null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Staff.MVVM.IViewModels.Travels.RequestStandby;
using Gardaria.Employee.Staff.MVVM.Models;
using Gardaria.Employee.Staff.MVVM.Models.Enums;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels.Booking;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;
namespace Gardaria.Employee.Staff.MVVM.ViewModels.Travels.RequestStandby
{
    public class TravelsAddNewPaxViewModel : BaseStaffViewModel, ITravelsAddNewPaxViewModel, IMvxViewModel<BoundFlight, BeneficiaryExtended>
    {
        #region Private Variables
        /// <summary>
        /// Backs IsAdult, which nothing else in this class changes; the adult or young choice is
        /// kept in _isAdultSelected.
        /// </summary>
        private bool isAdult = true;
        private bool _isAdultSelected = true;
        #endregion
        #region Public Variables
        private string _name;
        public string Name
        {
            // Reads return empty rather than null, while IsSaveButtonEnabled checks the raw
            // fields.
            get => _name ?? string.Empty;
            set
            {
                SetProperty(ref _name, value);
                RaisePropertyChanged(nameof(IsSaveButtonEnabled));
            }
        }
        private string _surname;
        public string Surname
        {
            get => _surname ?? string.Empty;
            set
            {
                SetProperty(ref _surname, value);
                RaisePropertyChanged(nameof(IsSaveButtonEnabled));
            }
        }
        private string _idDocument;
        public string IdDocument
        {
            get => _idDocument ?? string.Empty;
            set
            {
                SetProperty(ref _idDocument, value);
                RaisePropertyChanged(nameof(IsSaveButtonEnabled));
            }
        }
        /// <summary>
        /// The earliest selectable birthdate is a fixed number of days before the flight date, so
        /// both limits move with the flight passed to Prepare.
        /// </summary>
        public DateTime BirthdateMinDateAvailable => BirthdateMaxDateAvailable.AddDays(-5843);
        public DateTime BirthdateMaxDateAvailable { get; private set; }
        private DateTime? _birthdate;
        public DateTime? Birthdate
        {
            get => _birthdate;
            set
            {
                SetProperty(ref _birthdate, value);
                // Clearing the birthdate leaves AgeString as it was; SetIsAdult clears the text
                // itself before clearing the date.
                if (value.HasValue)
                {
                    AgeString = CalculateAge(value.Value);
                }
                RaisePropertyChanged(nameof(IsSaveButtonEnabled));
            }
        }
        private string _birthdateError;

        public string BirthdateError
        {
            get => _birthdateError ?? string.Empty;
            set => SetProperty(ref _birthdateError, value);
        }


        private string _ageString;
        public string AgeString
        {
            get => _ageString;
            set => SetProperty(ref _ageString, value);
        }

        public bool IsCorrectFormatAndYoungSelected
        {
            // True exactly when the young option is chosen.
            get => !IsAdultSelected;
        }

        public bool IsAdult
        {
            get => isAdult;
            set => SetProperty(ref isAdult, value);
        }

        public bool IsAdultSelected
        {
            get => _isAdultSelected;
            set
            {
                SetProperty(ref _isAdultSelected, value);
                RaisePropertiesChanged(nameof(IsCorrectFormatAndYoungSelected), nameof(IsSaveButtonEnabled));
            }
        }
        public bool IsSaveButtonEnabled
        {
            // Needs all three text fields non-empty, plus a birthdate unless adult is selected.
            // For example, a young passenger with name, surname and document but no date keeps the
            // button disabled.
            get => !string.IsNullOrEmpty(_name) && !string.IsNullOrEmpty(_surname) && !string.IsNullOrEmpty(_idDocument) && (IsAdultSelected || _birthdate.HasValue);
        }
        #endregion
        #region Commands
        [ExcludeFromCodeCoverage]
        public IMvxCommand CmdIsAdultSelected => new MvxCommand<bool>(SetIsAdult, (isAdultSelected) => !(IsAdultSelected == isAdultSelected));
        public IMvxAsyncCommand CmdSavePax => new MvxAsyncCommand(DoSavePax);
        #endregion
        #region Tasks
        #endregion
        #region Prepare
        public void Prepare(BoundFlight parameter)
        {
            // Must run before a birthdate is set, because CalculateAge measures from this date.
            BirthdateMaxDateAvailable = parameter.Departure.Date;
        }
        #endregion
        #region ViewAppearing & ViewDisappearing
        [ExcludeFromCodeCoverage]
        public override void ViewAppearing()
        {
            RaisePropertyChanged(nameof(IsSaveButtonEnabled));
            base.ViewAppearing();
        }
        #endregion
        #region Close
        [ExcludeFromCodeCoverage]
        public async Task<bool> Close(BeneficiaryExtended result)
        {
            return await _navigationService.Close(this, result);
        }

        [ExcludeFromCodeCoverage]
        protected override Task DoCloseAsync()
        {
            // Closing without saving hands the caller a null passenger.
            return Close(null);
        }
        [ExcludeFromCodeCoverage]
        private async Task DoSavePax()
        {
            var beneficiary = new BeneficiaryExtended(new Beneficiary()
            {
                Name = _name,
                Surname = _surname,
                Document = _idDocument,
                Birthday = Birthdate ?? default
            }, true, PassengerCellType.BeneficiaryPassengerExtended);
            await Close(beneficiary);
        }

        [ExcludeFromCodeCoverage]
        private void SetIsAdult(bool isAdultSelected)
        {
            IsAdultSelected = isAdultSelected;
            // Switching to adult clears the age text and the birthdate, so no earlier young
            // birthdate reaches the saved passenger.
            if (isAdultSelected)
            {
                AgeString = string.Empty;
                Birthdate = default;
            }
        }

        /// <summary>
        /// Builds an age in years, months and days on the flight date. Whole years come from
        /// turning the difference into a DateTime counted from year 1. Months are counted by
        /// stepping forward from the birthday plus those years until the flight date is reached,
        /// and the remainder gives the days. For example, birth 2020-01-10 and flight 2024-03-15
        /// give 1526 days, which is 0005-03-07, so 4 years. 2024-01-10 plus 2 months is 2024-03-10
        /// and plus 3 passes the flight, so 2 months and then 5 days.
        /// </summary>
        public string CalculateAge(DateTime dayOfBirth)
        {
            var flightDate = BirthdateMaxDateAvailable;
            var yearsDiff = flightDate.Subtract(dayOfBirth.Date);
            var dateTime = new DateTime(yearsDiff.Ticks);
            dateTime = dateTime.Date;
            var years = dateTime.Year - 1;
            dateTime = dayOfBirth.AddYears(years);
            var monthsOffset = dateTime.Date;

            var months = 0;

            for (int monthsOffsetVal = 1; monthsOffsetVal <= 12; monthsOffsetVal++)
            {
                // An exact match keeps that month count; the next step overshoots, sets the same
                // count again and breaks.
                if (monthsOffset.AddMonths(monthsOffsetVal) == flightDate)
                {
                    months = monthsOffsetVal;
                }
                else if (monthsOffset.AddMonths(monthsOffsetVal) >= flightDate)
                {
                    months = monthsOffsetVal - 1;
                    break;
                }
            }
            var daysOffset = flightDate.Subtract(monthsOffset.AddMonths(months)).Days;

            return GetCorrectAgeStringFormat(years, months, daysOffset);
        }

        /// <summary>
        /// Picks singular or plural resource text for each unit and joins them, with the And
        /// resource placed before the day count. No unit is left out, even at zero.
        /// </summary>
        private string GetCorrectAgeStringFormat(int years, int months, int days)
        {
            var yearsString = " ";
            var monthsString = " ";
            var daysString = " " + Resources.AppResources.And;

            yearsString += years == 1 ? years.ToString() + Resources.AppResources.Year : years.ToString() + Resources.AppResources.Years;
            monthsString += months == 1 ? months.ToString() + Resources.AppResources.Month : months.ToString() + Resources.AppResources.Months;
            daysString += days == 1 ? days.ToString() + Resources.AppResources.Day : days.ToString() + Resources.AppResources.Days;

            return yearsString + monthsString + daysString;
        }

        #endregion
    }
}
