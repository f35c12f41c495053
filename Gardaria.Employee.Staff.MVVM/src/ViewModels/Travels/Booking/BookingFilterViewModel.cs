/*
 * Runs the booking filter screen: it takes a BookingFilterPageModel from navigation, lets the user
 * pick origin and destination airports, a sort field and direction, one travel status and a date
 * range, and hands a model back when it closes. Prepare must run before InitializeAsync, because
 * initialization reads the stored model to choose the picker values. The status and date
 * properties read and write that model directly, while the four picker selections live in separate
 * fields that are only copied into it by DoApplyFilter. The computed flags (ResetFiltersVisible,
 * the status and date-preset checks) have no backing field, so every setter that changes the model
 * raises them explicitly. Applying returns the edited model; closing by other means returns the
 * snapshot taken in Prepare or ResetFilters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FluentDateTime;
using FluentDate;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Services.Models;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Extensions;
using Gardaria.Employee.Staff.MVVM.Models.MyBookings;
using Gardaria.Employee.Staff.MVVM.Utils;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Resources;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Travels.Booking
{
    /// <summary>
    /// Navigation takes a BookingFilterPageModel in and returns one out, so the caller gets either
    /// the applied filters or the snapshot back.
    /// </summary>
    public class BookingFilterViewModel : BaseStaffViewModel, IMvxViewModel<BookingFilterPageModel, BookingFilterPageModel>
    {
        // fixed properties
        private readonly BookingFilterPageModel _defaultFilters = new BookingFilterPageModel();

        // variable properties
        protected BookingFilterPageModel _originalInputParameter;
        protected BookingFilterPageModel _inputParameter;

        private List<AirportModel> _originFilterList;
        private List<AirportModel> _destinationFilterList;
        private List<PickerListItem> _sortingFilterList;
        private List<PickerListItem> _sortingDirectionFilterList;
        private AirportModel _originSelected;
        private AirportModel _destinationSelected;
        private PickerListItem _sortSelected;
        private PickerListItem _sortDirectionSelected;

        #region [ Public Properties ]

        /// <summary>
        /// Holds the same object passed to Prepare (until ResetFilters replaces it), so status and
        /// date changes edit that object in place.
        /// </summary>
        private BookingFilterPageModel InputParameter
        {
            get => _inputParameter;
            set => SetProperty(ref _inputParameter, value);
        }

        /// <summary>
        /// Depends on the model's Equals against a new instance; being computed, it refreshes only
        /// when a setter raises it.
        /// </summary>
        public bool ResetFiltersVisible => !InputParameter.Equals(_defaultFilters);

        /// <summary>
        /// Status is one nullable int, so only one status can be checked. Checking Saved while
        /// Draft is checked sets Status to Saved and Draft's getter turns false; unchecking any
        /// status sets it to null.
        /// </summary>
        public bool IsBookingDraftStatusChecked
        {
            get => InputParameter.Status == (int)TravelStatus.Draft;
            set
            {
                if (value) InputParameter.Status = (int)TravelStatus.Draft;
                else InputParameter.Status = null;

                // All five flags are raised, not just this one, because replacing or clearing
                // Status changes the others' getters too.
                RaiseSelectedStatusButtons();
                RaisePropertiesChanged(new[] { nameof(ResetFiltersVisible) });
            }
        }

        public bool IsBookingSavedStatusChecked
        {
            get => InputParameter.Status == (int)TravelStatus.Saved;
            set
            {
                if (value) InputParameter.Status = (int)TravelStatus.Saved;
                else InputParameter.Status = null;

                RaiseSelectedStatusButtons();
                RaisePropertiesChanged(new[] { nameof(ResetFiltersVisible) });
            }
        }

        public bool IsBookingCanceledStatusChecked
        {
            get => InputParameter.Status == (int)TravelStatus.Cancelled;
            set
            {
                if (value) InputParameter.Status = (int)TravelStatus.Cancelled;
                else InputParameter.Status = null;

                RaiseSelectedStatusButtons();
                RaisePropertiesChanged(new[] { nameof(ResetFiltersVisible) });
            }
        }

        public bool IsBookingPartialCanceledArrivalStatusChecked
        {
            get => InputParameter.Status == (int)TravelStatus.PartiallyCancelledArrival;
            set
            {
                if (value) InputParameter.Status = (int)TravelStatus.PartiallyCancelledArrival;
                else InputParameter.Status = null;

                RaiseSelectedStatusButtons();
                RaisePropertiesChanged(new[] { nameof(ResetFiltersVisible) });
            }
        }

        public bool IsBookingPartialCanceledDepartureStatusChecked
        {
            get => InputParameter.Status == (int)TravelStatus.PartiallyCancelledDeparture;
            set
            {
                if (value) InputParameter.Status = (int)TravelStatus.PartiallyCancelledDeparture;
                else InputParameter.Status = null;

                RaiseSelectedStatusButtons();
                RaisePropertiesChanged(new[] { nameof(ResetFiltersVisible) });
            }
        }

        /// <summary>
        /// Origin and destination start as the same sorted list; the airport-change handlers may
        /// swap one for a filtered copy.
        /// </summary>
        public List<AirportModel> OriginFilterList
        {
            get => _originFilterList;
            set => SetProperty(ref _originFilterList, value);
        }

        public List<AirportModel> DestinationFilterList
        {
            get => _destinationFilterList;
            set => SetProperty(ref _destinationFilterList, value);
        }

        public List<PickerListItem> SortingFilterList
        {
            get => _sortingFilterList;
            set => SetProperty(ref _sortingFilterList, value);
        }

        public List<PickerListItem> SortingDirectionFilterList
        {
            get => _sortingDirectionFilterList;
            set => SetProperty(ref _sortingDirectionFilterList, value);
        }

        /// <summary>
        /// The setter does no cross-check; the origin/destination clash is handled only when
        /// CmdOriginChanged runs.
        /// </summary>
        public AirportModel OriginSelected
        {
            get => _originSelected;
            set => SetProperty(ref _originSelected, value);
        }

        public AirportModel DestinationSelected
        {
            get => _destinationSelected;
            set => SetProperty(ref _destinationSelected, value);
        }

        public PickerListItem SortSelected
        {
            get => _sortSelected;
            set => SetProperty(ref _sortSelected, value);
        }

        public PickerListItem SortDirectionSelected
        {
            get => _sortDirectionSelected;
            set => SetProperty(ref _sortDirectionSelected, value);
        }

        /// <summary>
        /// Each preset flag recomputes its range from today on every read and is true only when
        /// both ends equal exactly what DoSelectDate writes for that preset. With today the 10th,
        /// LastWeek needs From = the 3rd at beginning of day and To = the 10th at end of day.
        /// </summary>
        public bool IsDateTodayChecked => InputParameter.FromDate == System.DateTime.Today.BeginningOfDay()
                                        && InputParameter.ToDate == System.DateTime.Today.EndOfDay();

        public bool IsDateYesterdayChecked => InputParameter.FromDate == System.DateTime.Today.PreviousDay().BeginningOfDay()
                                           && InputParameter.ToDate == System.DateTime.Today.PreviousDay().EndOfDay();

        public bool IsDateLastWeekChecked => InputParameter.FromDate == 1.Weeks().Before(System.DateTime.Today).BeginningOfDay()
                                          && InputParameter.ToDate == System.DateTime.Today.EndOfDay();

        public bool IsDateLast30DaysChecked => InputParameter.FromDate == 30.Days().Before(System.DateTime.Today).BeginningOfDay()
                                            && InputParameter.ToDate == System.DateTime.Today.EndOfDay();

        public bool IsDateCurrentMonthChecked => InputParameter.FromDate == System.DateTime.Today.BeginningOfMonth()
                                              && InputParameter.ToDate == System.DateTime.Today.EndOfMonth();

        public bool IsDateLastMonthChecked => InputParameter.FromDate == System.DateTime.Today.PreviousMonth().BeginningOfMonth()
                                           && InputParameter.ToDate == System.DateTime.Today.PreviousMonth().EndOfMonth();

        /// <summary>
        /// True as soon as a start date is set, whatever its value.
        /// </summary>
        public bool IsInitialDateFocused => InputParameter.FromDate.HasValue;
        public bool IsFinalDateFocused => InputParameter.ToDate.HasValue;

        /// <summary>
        /// Latest day the start picker allows; FinalDate's setter moves it to the chosen end so the
        /// start cannot go past it, and back to today when the end is cleared.
        /// </summary>
        private System.DateTime _initialMaxDateAvailable = System.DateTime.Today;
        public System.DateTime InitialMaxDateAvailable
        {
            get => _initialMaxDateAvailable;
            set => SetProperty(ref _initialMaxDateAvailable, value);
        }

        /// <summary>
        /// Earliest day the end picker allows; InitialDate's setter moves it to the chosen start,
        /// or today when the start is cleared.
        /// </summary>
        private System.DateTime _finalMinDateAvailable = System.DateTime.Today;
        public System.DateTime FinalMinDateAvailable
        {
            get => _finalMinDateAvailable;
            set => SetProperty(ref _finalMinDateAvailable, value);
        }

        /// <summary>
        /// The bound is moved before the value is stored, and the preset flags are re-evaluated
        /// last so they see the new date.
        /// </summary>
        public System.DateTime? InitialDate
        {
            get => InputParameter.FromDate;
            set
            {
                // Choosing the 5th sets the end picker's minimum to the 5th; passing null puts it
                // back to today.
                FinalMinDateAvailable = value ?? System.DateTime.Today;
                InputParameter.FromDate = value;

                RaisePropertiesChanged(new[]
                {
                    nameof(FinalMinDateAvailable),
                    nameof(IsInitialDateFocused),
                    nameof(InitialDate),
                    nameof(ResetFiltersVisible)
                });
                RaiseSelectedButtons();
            }
        }

        public System.DateTime? FinalDate
        {
            get => InputParameter.ToDate;
            set
            {
                InitialMaxDateAvailable = value ?? System.DateTime.Today;
                InputParameter.ToDate = value;

                RaisePropertiesChanged(new[]
                {
                    nameof(InitialMaxDateAvailable),
                    nameof(IsFinalDateFocused),
                    nameof(FinalDate),
                    nameof(ResetFiltersVisible)
                });
                RaiseSelectedButtons();
            }
        }

        /// <summary>
        /// The outer bounds are unrestricted, while MinDateTime and MaxDateTime give a window from
        /// 24 months ago to now, recomputed on each read.
        /// </summary>
        public System.DateTime InitialMinDateAvailable => System.DateTime.MinValue;
        public System.DateTime FinalMaxDateAvailable => System.DateTime.MaxValue;
        public System.DateTime MinDateTime => System.DateTime.Now.AddMonths(-24);
        public System.DateTime MaxDateTime => System.DateTime.Now;

        /// <summary>
        /// Each getter builds a new command on every read; all of them are disabled while IsBusy.
        /// </summary>
        public IMvxAsyncCommand CmdOriginChanged => new MvxAsyncCommand(OriginSelectedChanged, () => !IsBusy);
        public IMvxAsyncCommand CmdDestinationChanged => new MvxAsyncCommand(DestinationSelectedChanged, () => !IsBusy);
        /// <summary>
        /// The string parameter must be an exact enum member name; CanToggleStatus and
        /// CanSelectDate check it before the handler's Enum.Parse or switch runs.
        /// </summary>
        public IMvxCommand<string> CmdToggleStatus => new MvxCommand<string>(DoToggleStatus, CanToggleStatus);
        public IMvxCommand<string> CmdSelectDate => new MvxCommand<string>(DoSelectDate, CanSelectDate);
        public IMvxCommand CmdClearInitialDate => new MvxCommand(ClearInitialDate, () => !IsBusy);
        public IMvxCommand CmdClearFinalDate => new MvxCommand(ClearFinalDate, () => !IsBusy);
        public IMvxAsyncCommand CmdResetFilters => new MvxAsyncCommand(ResetFilters, () => !IsBusy);
        public IMvxAsyncCommand CmdApplyFilter => new MvxAsyncCommand(DoApplyFilter, () => !IsBusy);

        #endregion ////////////////////

        /// <summary>
        /// Keeps the caller's object for editing and a clone of it for the close-without-apply
        /// result.
        /// </summary>
        public void Prepare(BookingFilterPageModel parameter)
        {
            InputParameter = parameter;
            _originalInputParameter = parameter.Clone();
        }

        /// <summary>
        /// The user's origin airports are sorted by name and the sorted list is written back onto
        /// User.StaffData, so both pickers and later rebuilds use that order.
        /// </summary>
        public override async Task InitializeAsync()
        {
            User.StaffData.AirportsOrigin = User.StaffData.AirportsOrigin.OrderBy(x => x.Name).ToList();
            OriginFilterList = User.StaffData.AirportsOrigin;
            DestinationFilterList = User.StaffData.AirportsOrigin;
            SortingFilterList = Util.GetPickerListItems<TravelSortingType>();
            SortingDirectionFilterList = Util.GetPickerListItems<SortDirection>();

            // Defaults are applied only when the incoming filter has none; otherwise the pickers
            // are set from the input's values and its dates are kept.
            if(!InputParameter.HaveFilters)
                await SetDefaultValues();
            else
            {
                // A blank value is kept as is; otherwise the item with the same Id or Value is
                // taken from the picker's own list, and no match gives null.
                OriginSelected = InputParameter.Origin.IsBlank() ? InputParameter.Origin :
                    OriginFilterList.FirstOrDefault(x => x.Id.Equals(InputParameter.Origin.Id));
                DestinationSelected = InputParameter.Destination.IsBlank() ? InputParameter.Destination :
                    DestinationFilterList.FirstOrDefault(x => x.Id.Equals(InputParameter.Destination.Id));
                SortSelected = InputParameter.Sort.IsBlank() ? InputParameter.Sort :
                    SortingFilterList.FirstOrDefault(x => x.Value.Equals(InputParameter.Sort.Value));
                SortDirectionSelected = InputParameter.SortDirection.IsBlank() ? InputParameter.SortDirection :
                    SortingDirectionFilterList.FirstOrDefault(x => x.Value.Equals(InputParameter.SortDirection.Value));
            }
        }

        public async Task<bool> Close(BookingFilterPageModel result) => await _navigationService.Close(this, result);

        /// <summary>
        /// Closing without applying returns the snapshot rather than the edited model.
        /// </summary>
        protected override Task DoCloseAsync() => Close(_originalInputParameter);

        /// <summary>
        /// Runs only when both ends are set, non-blank and share an Id: the destination list is
        /// rebuilt without the origin and the destination is cleared. Picking origin A while
        /// destination is A leaves A out of the destination list and destination null.
        /// </summary>
        private async Task OriginSelectedChanged()
        {
            await Task.Run(() =>
            {
                if (OriginSelected != null && !OriginSelected.IsBlank() && 
                    DestinationSelected != null && !DestinationSelected.IsBlank() &&
                    DestinationSelected.Id.Equals(OriginSelected.Id))
                {
                    DestinationFilterList = User.StaffData.AirportsOrigin.Where(x => !x.Id.Equals(OriginSelected.Id)).ToList();
                    DestinationSelected = null;
                }
            });
        }

        /// <summary>
        /// Mirror of OriginSelectedChanged: when the destination now equals the origin, the origin
        /// list drops that airport and the origin is cleared.
        /// </summary>
        private async Task DestinationSelectedChanged()
        {
            await Task.Run(() =>
            {
                if (DestinationSelected != null && !DestinationSelected.IsBlank() &&
                    OriginSelected != null && !OriginSelected.IsBlank() &&
                    OriginSelected.Id.Equals(DestinationSelected.Id))
                {
                    OriginFilterList = User.StaffData.AirportsOrigin.Where(x => !x.Id.Equals(DestinationSelected.Id)).ToList();
                    OriginSelected = null;
                }
            });
        }

        /// <summary>
        /// The new model is flagged NeedToApplyFilters before being deep-copied into the snapshot,
        /// so even a close without applying returns the reset filters marked to be reapplied.
        /// </summary>
        private async Task ResetFilters()
        {
            InputParameter = new BookingFilterPageModel();
            InputParameter.NeedToApplyFilters = true;
            _originalInputParameter = Util.DeepClone(InputParameter);

            await SetDefaultValues();
        }

        /// <summary>
        /// Selects pickers from the model, clears both dates, then copies the chosen sort and
        /// direction into both the model and the snapshot.
        /// </summary>
        private async Task SetDefaultValues()
        {
            await Task.Run(() =>
            {
                OriginSelected = InputParameter.Origin.IsBlank() ? InputParameter.Origin :
                    OriginFilterList.FirstOrDefault(x => x.Id.Equals(InputParameter.Origin.Id));

                DestinationSelected = InputParameter.Destination.IsBlank() ? InputParameter.Destination :
                    DestinationFilterList.FirstOrDefault(x => x.Id.Equals(InputParameter.Destination.Id));

                // Going through the property setters also resets the picker bounds to today and
                // raises the dependent flags.
                InitialDate = null;
                FinalDate = null;

                SortSelected = InputParameter.Sort.IsBlank() ? InputParameter.Sort : 
                    SortingFilterList.FirstOrDefault(x => x.Value.Equals(InputParameter.Sort.Value));

                SortDirectionSelected = InputParameter.SortDirection.IsBlank() ? InputParameter.SortDirection : 
                    SortingDirectionFilterList.FirstOrDefault(x => x.Value.Equals(InputParameter.SortDirection.Value));

                // Chained assignment: the model and the snapshot get the same selected items, so
                // closing and applying agree on sorting.
                InputParameter.Sort = _originalInputParameter.Sort = SortSelected;
                InputParameter.SortDirection = _originalInputParameter.SortDirection = SortDirectionSelected;

                // Clears the dates again and refreshes the date-preset flags; the status flags are
                // then raised because the model may have changed.
                ResetDateSelectionButtons();
                RaiseSelectedStatusButtons();
                RaisePropertiesChanged(new[] { nameof(SortSelected), nameof(SortDirectionSelected), nameof(ResetFiltersVisible) });
            });
        }

        /// <summary>
        /// Copies the separate picker selections into the model, runs Sanitize, flags it for
        /// reapplication and returns that same object to the caller.
        /// </summary>
        private async Task DoApplyFilter()
        {
            InputParameter.Origin = OriginSelected;
            InputParameter.Destination = DestinationSelected;
            // The dates already live in the model through InitialDate and FinalDate, so these two
            // lines write back the values it holds.
            InputParameter.FromDate = InitialDate;
            InputParameter.ToDate = FinalDate;
            InputParameter.Sort = SortSelected;
            InputParameter.SortDirection = SortDirectionSelected;
            InputParameter.Sanitize();
            InputParameter.NeedToApplyFilters = true;

            await Close(InputParameter);
        }

        #region [ Status ]

        /// <summary>
        /// Enum.Parse throws for a name outside TravelStatus; members of the enum that have no case
        /// here are ignored.
        /// </summary>
        private void DoToggleStatus(string status)
        {
            switch ((TravelStatus)Enum.Parse(typeof(TravelStatus), status))
            {
                case TravelStatus.Draft:
                    IsBookingDraftStatusChecked = !IsBookingDraftStatusChecked;
                    break;
                case TravelStatus.Saved:
                    IsBookingSavedStatusChecked = !IsBookingSavedStatusChecked;
                    break;
                case TravelStatus.Cancelled:
                    IsBookingCanceledStatusChecked = !IsBookingCanceledStatusChecked;
                    break;
                case TravelStatus.PartiallyCancelledArrival:
                    IsBookingPartialCanceledArrivalStatusChecked = !IsBookingPartialCanceledArrivalStatusChecked;
                    break;
                case TravelStatus.PartiallyCancelledDeparture:
                    IsBookingPartialCanceledDepartureStatusChecked = !IsBookingPartialCanceledDepartureStatusChecked;
                    break;
            }
        }

        /// <summary>
        /// Requires an exact, case-sensitive member name; a null status matches nothing and returns
        /// false.
        /// </summary>
        private bool CanToggleStatus(string status) =>
            Enum.GetValues(typeof(TravelStatus)).Cast<TravelStatus>()
                .Select(v => v.ToString()).Contains(status) && !IsBusy;

        #endregion ////////////////////

        #region [ Date Selection ]

        /// <summary>
        /// Each preset sets the start before the end, so both picker bounds and the preset flags
        /// update through the setters. ThisMonth in a non-leap February gives From = February 1 at
        /// beginning of month and To = the end of February 28; an unknown name falls back to today.
        /// </summary>
        private void DoSelectDate(string datesFilter)
        {
            switch (datesFilter)
            {
                case nameof(DatesFilter.Today):
                    InitialDate = System.DateTime.Today.BeginningOfDay();
                    FinalDate = System.DateTime.Today.EndOfDay();
                    break;

                case nameof(DatesFilter.Yesterday):
                    InitialDate = System.DateTime.Today.PreviousDay().BeginningOfDay();
                    FinalDate = System.DateTime.Today.PreviousDay().EndOfDay();
                    break;

                case nameof(DatesFilter.LastWeek):
                    InitialDate = 1.Weeks().Before(System.DateTime.Today).BeginningOfDay();
                    FinalDate = System.DateTime.Today.EndOfDay();
                    break;

                case nameof(DatesFilter.LastThirtyDays):
                    InitialDate = 30.Days().Before(System.DateTime.Today).BeginningOfDay();
                    FinalDate = System.DateTime.Today.EndOfDay();
                    break;

                case nameof(DatesFilter.ThisMonth):
                    InitialDate = System.DateTime.Today.BeginningOfMonth();
                    FinalDate = System.DateTime.Today.EndOfMonth();
                    break;

                case nameof(DatesFilter.LastMonth):
                    InitialDate = System.DateTime.Today.PreviousMonth().BeginningOfMonth();
                    FinalDate = System.DateTime.Today.PreviousMonth().EndOfMonth();
                    break;

                default:
                    InitialDate = System.DateTime.Today;
                    FinalDate = System.DateTime.Today.EndOfDay();
                    break;
            }
        }

        /// <summary>
        /// Enum.GetNames already yields strings; the match is exact and case-sensitive.
        /// </summary>
        private bool CanSelectDate(string date) => Enum.GetNames(typeof(DatesFilter))
            .Select(v => v.ToString()).Contains(date) && !IsBusy;

        /// <summary>
        /// Each clear keeps the other end and passes through SetDates, so validation and the
        /// no-change path apply.
        /// </summary>
        private void ClearInitialDate() => SetDates(null, InputParameter.ToDate);
        private void ClearFinalDate() => SetDates(InputParameter.FromDate, null);

        /// <summary>
        /// When both requested values equal the stored ones, ResetDateSelectionButtons runs and
        /// clears both dates. ClearInitialDate with no start set sends (null, current end),
        /// matches, and so also clears the end.
        /// </summary>
        private void SetDates(System.DateTime? initialDate, System.DateTime? finalDate)
        {
            if (ValidateInputDates(initialDate, finalDate))
            {
                if (InputParameter.FromDate.Equals(initialDate))
                {
                    if (InputParameter.ToDate.Equals(finalDate))
                    {
                        ResetDateSelectionButtons();
                        return;
                    }
                }

                // Only an end that is empty or differs is written, so only the changed side's
                // setter and its bound update run.
                if (!InputParameter.FromDate.HasValue || !InputParameter.FromDate.Equals(initialDate))
                    InitialDate = initialDate;

                if (!InputParameter.ToDate.HasValue || !InputParameter.ToDate.Equals(finalDate))
                    FinalDate = finalDate;
            }
        }

        /// <summary>
        /// A start later than the end throws and is caught here, passed to ProcessException and
        /// turned into false, so SetDates changes nothing. When either end is null the check
        /// passes.
        /// </summary>
        private bool ValidateInputDates(System.DateTime? initialDate, System.DateTime? finalDate)
        {
            try
            {
                if (initialDate.HasValue && finalDate.HasValue && initialDate > finalDate)
                    throw new ArgumentOutOfRangeException(AppResources.Uniformity_Filters_Orders_Validate_InputDates_Error_Message);

                return true;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                return false;
            }
        }

        /// <summary>
        /// Both bounds go back to today before the dates are cleared through their setters.
        /// </summary>
        private void ResetDateSelectionButtons()
        {
            FinalMinDateAvailable = System.DateTime.Today;
            InitialMaxDateAvailable = System.DateTime.Today;
            InitialDate = null;
            FinalDate = null;
            RaiseSelectedButtons();
        }

        /// <summary>
        /// The preset flags have no backing field, so every date change must raise all six for the
        /// buttons to refresh.
        /// </summary>
        private void RaiseSelectedButtons()
        {
            RaisePropertiesChanged(new[]
            {
                nameof(IsDateTodayChecked),
                nameof(IsDateYesterdayChecked),
                nameof(IsDateLastWeekChecked),
                nameof(IsDateLast30DaysChecked),
                nameof(IsDateCurrentMonthChecked),
                nameof(IsDateLastMonthChecked)
            });
        }

        /// <summary>
        /// Raised as a group because one Status value drives all five checkboxes.
        /// </summary>
        private void RaiseSelectedStatusButtons()
        {
            RaisePropertiesChanged(new[]
            {
                nameof(IsBookingDraftStatusChecked),
                nameof(IsBookingSavedStatusChecked),
                nameof(IsBookingCanceledStatusChecked),
                nameof(IsBookingPartialCanceledArrivalStatusChecked),
                nameof(IsBookingPartialCanceledDepartureStatusChecked)
            });
        }

        #endregion ////////////////////
    }
}
