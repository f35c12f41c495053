/*
 * Backs a holiday-request filter screen: the caller's HolidaysFilterPageModel arrives in Prepare,
 * the page binds to properties that read and write that model's fields directly, and the model
 * goes back through the navigation service when the page closes. Prepare keeps a deep clone of the
 * incoming filters. DoApplyFilter sets the apply flag and closes with the edited model; any other
 * close path first resets to the role's defaults and then closes with the clone taken at Prepare.
 * Date presets, the picker bounds and the checked-state flags all derive from FromDate and ToDate,
 * so every date change goes through InitialDate and FinalDate to keep them consistent.
 */
using FluentDateTime;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Services.Models;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Extensions;
using Gardaria.Employee.Staff.MVVM.IViewModels.Holidays;
using Gardaria.Employee.Staff.MVVM.Models.Holidays;
using Gardaria.Employee.Staff.MVVM.Utils;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Resources;
using Gardaria.Employee.Staff.Services;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Holidays
{
    public class HolidaysFilterViewModel : BaseStaffViewModel, IHolidaysFilterViewModel, IMvxViewModel<HolidaysFilterPageModel, HolidaysFilterPageModel>
    {
        /// <summary>
        /// Deep clone taken in Prepare and replaced with a clone of the defaults by ResetFilters;
        /// DoCloseAsync passes whatever it holds at that moment as the close result.
        /// </summary>
        private HolidaysFilterPageModel _originalInputParameter;
        /// <summary>
        /// Set to true only by DoApplyFilter; while it stays false, Close resets the filters before
        /// navigating back.
        /// </summary>
        private bool _apply;

        private readonly HolidaysFilterPageModel _defaultFilters = new HolidaysFilterPageModel();

        /// <summary>
        /// Defaults for approver users, with Pending and PendingCancellation preselected.
        /// ResetFiltersVisible compares against it, and ResetFilters deep-clones it so this
        /// instance is not edited through bindings.
        /// </summary>
        private readonly HolidaysFilterPageModel _defaultManagerFilters = new HolidaysFilterPageModel
        {
            IsApproverUser = true,
            Status = new List<int>
            {
                (int)HolidaysStatus.Pending,
                (int)HolidaysStatus.PendingCancellation
            }
        };

        private HolidaysFilterPageModel _inputParameter;

        /// <summary>
        /// Upper bound for the start-date picker, moved by the FinalDate setter so the start cannot
        /// be chosen after the chosen end; Today when no end is set.
        /// </summary>
        private DateTime _initialMaxDateAvailable = DateTime.Today;
        private DateTime _finalMinDateAvailable = DateTime.Today;
        private List<PickerListItem> _sortingFilterList;
        private List<PickerListItem> _sortingDirectionFilterList;
        public HolidaysFilterPageModel InputParameter
        {
            get => _inputParameter;
            set => SetProperty(ref _inputParameter, value);
        }

        /// <summary>
        /// Shows the reset action whenever the current filters differ, by the model's Equals, from
        /// the defaults for the user's role. Each setter that edits a filter raises it again,
        /// because it is not backed by a field.
        /// </summary>
        public bool ResetFiltersVisible =>
             IsApproverUser ? !InputParameter.Equals(_defaultManagerFilters) : !InputParameter.Equals(_defaultFilters);

        /// <summary>
        /// Each status flag reads and edits InputParameter.Status in place: true adds the status
        /// code and false removes it. DoToggleStatus always assigns the negation of the current
        /// value.
        /// </summary>
        public bool HolidaysPendingStatus
        {
            get => InputParameter.Status.Contains((int)HolidaysStatus.Pending);
            set
            {
                if (value)
                {
                    InputParameter.Status.Add((int)HolidaysStatus.Pending);
                }
                else
                {
                    InputParameter.Status.Remove((int)HolidaysStatus.Pending);
                }
                RaisePropertiesChanged(nameof(HolidaysPendingStatus), nameof(ResetFiltersVisible));
            }
        }

        public bool HolidaysApprovedStatus
        {
            get => InputParameter.Status.Contains((int)HolidaysStatus.Approved);
            set
            {
                if (value)
                {
                    InputParameter.Status.Add((int)HolidaysStatus.Approved);
                }
                else
                {
                    InputParameter.Status.Remove((int)HolidaysStatus.Approved);
                }
                RaisePropertiesChanged(nameof(HolidaysApprovedStatus), nameof(ResetFiltersVisible));
            }
        }
        public bool HolidaysDeniedStatus
        {
            get => InputParameter.Status.Contains((int)HolidaysStatus.Denied);
            set
            {
                if (value)
                {
                    InputParameter.Status.Add((int)HolidaysStatus.Denied);
                }
                else
                {
                    InputParameter.Status.Remove((int)HolidaysStatus.Denied);
                }
                RaisePropertiesChanged(nameof(HolidaysDeniedStatus), nameof(ResetFiltersVisible));
            }
        }

        public bool HolidaysPendingCancellationStatus
        {
            get => InputParameter.Status.Contains((int)HolidaysStatus.PendingCancellation);
            set
            {
                if (value)
                {
                    InputParameter.Status.Add((int)HolidaysStatus.PendingCancellation);
                }
                else
                {
                    InputParameter.Status.Remove((int)HolidaysStatus.PendingCancellation);
                }
                RaisePropertiesChanged(nameof(HolidaysPendingCancellationStatus), nameof(ResetFiltersVisible));
            }
        }
        public bool HolidaysCanceledStatus
        {
            get => InputParameter.Status.Contains((int)HolidaysStatus.Cancelled);
            set
            {
                if (value)
                {
                    InputParameter.Status.Add((int)HolidaysStatus.Cancelled);
                }
                else
                {
                    InputParameter.Status.Remove((int)HolidaysStatus.Cancelled);
                }
                RaisePropertiesChanged(nameof(HolidaysCanceledStatus), nameof(ResetFiltersVisible));
            }
        }

        public bool HolidaysCancellationRejectedStatus
        {
            get => InputParameter.Status.Contains((int)HolidaysStatus.CancellationRejected);
            set
            {
                if (value)
                {
                    InputParameter.Status.Add((int)HolidaysStatus.CancellationRejected);
                }
                else
                {
                    InputParameter.Status.Remove((int)HolidaysStatus.CancellationRejected);
                }
                RaisePropertiesChanged(nameof(HolidaysCancellationRejectedStatus), nameof(ResetFiltersVisible));
            }
        }

        public bool IsApproverUser => InputParameter.IsApproverUser;

        /// <summary>
        /// True when a non-blank employee name is entered, and raised again by the EmployeeName
        /// setter.
        /// </summary>
        public bool IsNameFocused => !string.IsNullOrWhiteSpace(EmployeeName);

        public string EmployeeName
        {
            get => InputParameter.User;
            set
            {
                InputParameter.User = value;
                RaisePropertiesChanged(nameof(EmployeeName), nameof(IsNameFocused), nameof(ResetFiltersVisible));
                RaiseSelectedButtons();
            }
        }

        public bool IsNumberFocused => !string.IsNullOrWhiteSpace(HolidayNumber);

        public string HolidayNumber
        {
            get => InputParameter.Number;
            set
            {
                InputParameter.Number = value;
                RaisePropertiesChanged(nameof(HolidayNumber), nameof(IsNumberFocused), nameof(ResetFiltersVisible));
                RaiseSelectedButtons();
            }
        }

        /// <summary>
        /// Each preset flag is true only when both bounds exactly match what DoSelectDate writes
        /// for that preset. For example, Today needs FromDate at the start of today and ToDate at
        /// the end of today; editing either bound by hand clears the flag.
        /// </summary>
        public bool IsDateTodayChecked => InputParameter.FromDate == DateTime.Today.BeginningOfDay()
                                          && InputParameter.ToDate == DateTime.Today.EndOfDay();

        public bool IsDateYesterdayChecked => InputParameter.FromDate == DateTime.Today.PreviousDay().BeginningOfDay()
                                              && InputParameter.ToDate == DateTime.Today.PreviousDay().EndOfDay();

        /// <summary>
        /// The last-week preset spans from the start of the day seven days before today to the end
        /// of today, so it covers eight calendar days.
        /// </summary>
        public bool IsDateLastWeekChecked => InputParameter.FromDate == DateTime.Today.Weeks(1).Before().BeginningOfDay()
                                             && InputParameter.ToDate == DateTime.Today.EndOfDay();

        public bool IsDateLast30DaysChecked => InputParameter.FromDate == DateTime.Today.Days(30).Before().BeginningOfDay()
                                               && InputParameter.ToDate == DateTime.Today.EndOfDay();

        public bool IsDateCurrentMonthChecked => InputParameter.FromDate == DateTime.Today.BeginningOfMonth()
                                                 && InputParameter.ToDate == DateTime.Today.EndOfMonth();

        public bool IsDateLastMonthChecked => InputParameter.FromDate == DateTime.Today.PreviousMonth().BeginningOfMonth()
                                              && InputParameter.ToDate == DateTime.Today.PreviousMonth().EndOfMonth();

        /// <summary>
        /// True when a start date is set, used to show the field as filled.
        /// </summary>
        public bool IsInitialDateFocused => InputParameter.FromDate != null;

        public bool IsFinalDateFocused => InputParameter.ToDate != null;

        public DateTime InitialMaxDateAvailable
        {
            get => _initialMaxDateAvailable;
            set => SetProperty(ref _initialMaxDateAvailable, value);
        }

        public DateTime FinalMinDateAvailable
        {
            get => _finalMinDateAvailable;
            set => SetProperty(ref _finalMinDateAvailable, value);
        }

        /// <summary>
        /// Setting the start also moves FinalMinDateAvailable to it, or back to Today when cleared,
        /// so the end picker cannot go earlier than the start. It then raises the preset flags
        /// because any of them may have changed.
        /// </summary>
        public DateTime? InitialDate
        {
            get => InputParameter.FromDate;
            set
            {
                FinalMinDateAvailable = value ?? DateTime.Today;
                InputParameter.FromDate = value;
                RaisePropertiesChanged(nameof(FinalMinDateAvailable), nameof(IsInitialDateFocused), nameof(InitialDate), nameof(ResetFiltersVisible));
                RaiseSelectedButtons();
            }
        }

        /// <summary>
        /// Mirror of InitialDate: the chosen end becomes the start picker's maximum, and Today
        /// becomes the maximum again when the end is cleared.
        /// </summary>
        public DateTime? FinalDate
        {
            get => InputParameter.ToDate;
            set
            {
                InitialMaxDateAvailable = value ?? DateTime.Today;
                InputParameter.ToDate = value;
                RaisePropertiesChanged(nameof(InitialMaxDateAvailable), nameof(IsFinalDateFocused), nameof(FinalDate), nameof(ResetFiltersVisible));
                RaiseSelectedButtons();
            }
        }

        public DateTime InitialMinDateAvailable => DateTime.MinValue;
        public DateTime FinalMaxDateAvailable => DateTime.MaxValue;
        /// <summary>
        /// Picker range used by the view, from 24 months before now up to now, evaluated on each
        /// read.
        /// </summary>
        public DateTime MinDateTime => DateTime.Now.AddMonths(-24);
        public DateTime MaxDateTime => DateTime.Now;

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

        public PickerListItem SortSelected
        {
            get => InputParameter.SortBy;
            set 
            {
                InputParameter.SortBy = value;
                RaisePropertiesChanged(nameof(SortSelected), nameof(ResetFiltersVisible));
            }
        }

        public PickerListItem SortDirectionSelected 
        { 
            get => InputParameter.SortDirection;
            set
            {
                InputParameter.SortDirection = value;
                RaisePropertiesChanged(nameof(SortDirectionSelected), nameof(ResetFiltersVisible));
            }
        }

        public IMvxCommand<string> CmdToggleStatus => new MvxCommand<string>(DoToggleStatus, CanToggleStatus);
        public IMvxCommand<string> CmdSelectDate => new MvxCommand<string>(DoSelectDate, CanSelectDate);
        public IMvxCommand CmdClearInitialDate => new MvxCommand(ClearInitialDate, () => !IsBusy);
        public IMvxCommand CmdClearFinalDate => new MvxCommand(ClearFinalDate, () => !IsBusy);
        public IMvxAsyncCommand CmdResetFilters => new MvxAsyncCommand(ResetFilters, () => !IsBusy);
        public IMvxAsyncCommand CmdApplyFilter => new MvxAsyncCommand(DoApplyFilter, () => !IsBusy);

        /// <summary>
        /// Keeps the caller's instance for editing and a deep clone of it for the cancel path, so
        /// edits made on the page don't reach the clone.
        /// </summary>
        public void Prepare(HolidaysFilterPageModel parameter)
        {
            InputParameter = parameter;
            _originalInputParameter = parameter.DeepClone();
        }

        /// <summary>
        /// When either date came in already set, restores the picker bounds that the date setters
        /// would have produced, because Prepare assigns the model without going through those
        /// setters.
        /// </summary>
        public override Task InitializeAsync()
        {
            if (InputParameter.FromDate != null || InputParameter.ToDate != null)
            {
                FinalMinDateAvailable = InitialDate ?? DateTime.Today;
                InitialMaxDateAvailable = FinalDate ?? DateTime.Today;
            }

            // Non-approver users get the sort options without the Name sort type; approvers get
            // every HolidaysSortType option.
            SortingFilterList = IsApproverUser
                ? Util.GetPickerListItems<HolidaysSortType>()
                : Util.GetPickerListItems<HolidaysSortType>().Where(x => !((int)x.Value).EqualTo((int)HolidaysSortType.Name)).ToList();
            SortingDirectionFilterList = Util.GetPickerListItems<SortDirection>();

            // A non-blank incoming sort is swapped for the item of the same Value from the freshly
            // built list, so the selection is an instance the list holds. When no item matches,
            // for example a Name sort for a non-approver, FirstOrDefault yields null.
            SortSelected = InputParameter.SortBy.IsBlank()
                ? InputParameter.SortBy
                : SortingFilterList.FirstOrDefault(x => x.Value.Equals(InputParameter.SortBy.Value));
            SortDirectionSelected = InputParameter.SortDirection.IsBlank()
                ? InputParameter.SortDirection
                : SortingDirectionFilterList.FirstOrDefault(x => x.Value.Equals(InputParameter.SortDirection.Value));

            RaisePropertiesChanged(nameof(ResetFiltersVisible));

            return Task.CompletedTask;
        }

        /// <summary>
        /// Passes the clone held in _originalInputParameter at call time. ResetFilters then
        /// replaces the field, but the argument already points to the earlier clone.
        /// </summary>
        protected override Task DoCloseAsync()
        {
            return Close(_originalInputParameter);
        }

        /// <summary>
        /// Both the apply path and the close path arrive here. Without a prior apply, the page
        /// model is reset to the role defaults before the navigation service closes the page with
        /// the result, and the navigation service's bool is returned.
        /// </summary>
        public async Task<bool> Close(HolidaysFilterPageModel result)
        {
            if (!_apply)
            {
                await ResetFilters();
            }

            return await _navigationService.Close(this, result);
        }

        /// <summary>
        /// The flag is set before Close so that Close does not reset the model being returned.
        /// Sanitize runs on the model before it is handed back with NeedToApplyFilters set to true.
        /// </summary>
        private async Task DoApplyFilter()
        {
            _apply = true;
            InputParameter.Sanitize();
            InputParameter.NeedToApplyFilters = _apply;
            await Close(InputParameter);
        }

        /// <summary>
        /// Runs on a pool thread through Task.Run and replaces the whole model rather than editing
        /// it. That is why every bound status, sort and reset property is raised again at the end.
        /// </summary>
        private async Task ResetFilters()
        {
            await Task.Run(() =>
            {
                // Clones the role defaults so later edits don't change the default instances.
                InputParameter = IsApproverUser ? _defaultManagerFilters.DeepClone() : _defaultFilters.DeepClone();
                InputParameter.NeedToApplyFilters = true;
                // Also replaces the cancel snapshot with the defaults, so after a reset a later
                // plain close returns the defaults.
                _originalInputParameter = InputParameter.DeepClone();
                ResetDateSelectionButtons();
                SortSelected = SortingFilterList.FirstOrDefault(x => x.Value.Equals(InputParameter.SortBy.Value));
                SortDirectionSelected = SortingDirectionFilterList.FirstOrDefault(x => x.Value.Equals(InputParameter.SortDirection.Value));
                RaisePropertiesChanged(
                    nameof(HolidaysPendingStatus),
                    nameof(HolidaysApprovedStatus),
                    nameof(HolidaysDeniedStatus),
                    nameof(HolidaysPendingCancellationStatus),
                    nameof(HolidaysCanceledStatus),
                    nameof(HolidaysCancellationRejectedStatus));
                RaisePropertiesChanged(nameof(SortSelected), nameof(SortDirectionSelected), nameof(ResetFiltersVisible));
            });
        }

        /// <summary>
        /// The string must be a HolidaysStatus name, which CanToggleStatus checks; a status outside
        /// the six cases parses but changes nothing.
        /// </summary>
        private void DoToggleStatus(string status)
        {
            switch ((HolidaysStatus)Enum.Parse(typeof(HolidaysStatus), status))
            {
                case HolidaysStatus.Pending:
                    HolidaysPendingStatus = !HolidaysPendingStatus;
                    break;
                case HolidaysStatus.PendingCancellation:
                    HolidaysPendingCancellationStatus = !HolidaysPendingCancellationStatus;
                    break;
                case HolidaysStatus.Approved:
                    HolidaysApprovedStatus = !HolidaysApprovedStatus;
                    break;
                case HolidaysStatus.Denied:
                    HolidaysDeniedStatus = !HolidaysDeniedStatus;
                    break;
                case HolidaysStatus.Cancelled:
                    HolidaysCanceledStatus = !HolidaysCanceledStatus;
                    break;
                case HolidaysStatus.CancellationRejected:
                    HolidaysCancellationRejectedStatus = !HolidaysCancellationRejectedStatus;
                    break;
            }
        }

        /// <summary>
        /// Enables the toggle only for a string that is exactly one of the HolidaysStatus names,
        /// compared case-sensitively, and only while not busy.
        /// </summary>
        private bool CanToggleStatus(string status)
        {
            var statusFilters = ((HolidaysStatus[])Enum.GetValues(typeof(HolidaysStatus)))
                .Cast<HolidaysStatus>().Select(v => v.ToString());
            return statusFilters.Contains(status) && !IsBusy;
        }

        /// <summary>
        /// InitialDate is set before FinalDate, so each setter recomputes the opposite picker
        /// bound, and the preset flags are raised after each assignment.
        /// </summary>
        private void DoSelectDate(string datesFilter)
        {
            switch (datesFilter)
            {
                case "Today":
                    InitialDate = DateTime.Today.BeginningOfDay();
                    FinalDate = DateTime.Today.EndOfDay();
                    break;
                case "Yesterday":
                    InitialDate = DateTime.Today.PreviousDay().BeginningOfDay();
                    FinalDate = DateTime.Today.PreviousDay().EndOfDay();
                    break;
                case "LastWeek":
                    InitialDate = DateTime.Today.Weeks(1).Before().BeginningOfDay();
                    FinalDate = DateTime.Today.EndOfDay();
                    break;
                case "LastThirtyDays":
                    InitialDate = DateTime.Today.Days(30).Before().BeginningOfDay();
                    FinalDate = DateTime.Today.EndOfDay();
                    break;
                case "ThisMonth":
                    InitialDate = DateTime.Today.BeginningOfMonth();
                    FinalDate = DateTime.Today.EndOfMonth();
                    break;
                case "LastMonth":
                    InitialDate = DateTime.Today.PreviousMonth().BeginningOfMonth();
                    FinalDate = DateTime.Today.PreviousMonth().EndOfMonth();
                    break;
                // Reached for a DatesFilter name that none of the cases above lists; the range
                // falls back to today, from midnight to the end of the day.
                default:
                    InitialDate = DateTime.Today;
                    FinalDate = DateTime.Today.EndOfDay();
                    break;
            }
        }

        /// <summary>
        /// Enabled only for an exact DatesFilter member name while not busy, so the default branch
        /// of DoSelectDate never sees arbitrary text from this path.
        /// </summary>
        private bool CanSelectDate(string date)
        {
            var datesFilters = Enum.GetNames(typeof(DatesFilter)).Select(v => v.ToString());
            return datesFilters.Contains(date) && !IsBusy;
        }

        /// <summary>
        /// Keeps the current end and clears the start through SetDates. If the start is already
        /// empty, SetDates sees no change and clears the end too.
        /// </summary>
        private void ClearInitialDate()
        {
            SetDates(null, InputParameter.ToDate);
        }

        private void ClearFinalDate()
        {
            SetDates(InputParameter.FromDate, null);
        }
        /// <summary>
        /// Changes only the bounds that differ. If neither bound changes, both dates are cleared
        /// through ResetDateSelectionButtons. Example: with From set to March 1 and To set to March
        /// 10, ClearInitialDate sets InitialDate to null and skips FinalDate, because March 10
        /// equals March 10.
        /// </summary>
        private void SetDates(DateTime? initialDate, DateTime? finalDate)
        {
            if (ValidateInputDates(initialDate, finalDate))
            {
                // Nullable Equals treats two nulls as equal, so a pair of unchanged empty dates
                // also takes this reset branch.
                if (InputParameter.FromDate.Equals(initialDate))
                {
                    if (InputParameter.ToDate.Equals(finalDate))
                    {
                        ResetDateSelectionButtons();
                        return;
                    }
                }
                // Skips the setter only when the current start has a value equal to the new one; a
                // change from null to a date, or from a date to null, goes through InitialDate.
                if (!(InputParameter.FromDate.HasValue && InputParameter.FromDate.Equals(initialDate)))
                {
                    InitialDate = initialDate;
                }
                if (!(InputParameter.ToDate.HasValue && InputParameter.ToDate.Equals(finalDate)))
                {
                    FinalDate = finalDate;
                }
            }
        }

        /// <summary>
        /// Rejects a start later than the end. The exception is thrown and caught locally so the
        /// message reaches ProcessException, and false tells SetDates to leave both dates as they
        /// were. A null bound is always accepted.
        /// </summary>
        private bool ValidateInputDates(DateTime? initialDate, DateTime? finalDate)
        {
            try
            {
                if (initialDate.HasValue && finalDate.HasValue && (initialDate.Value > finalDate.Value))
                {
                    throw new ArgumentOutOfRangeException(AppResources.Uniformity_Filters_Orders_Validate_InputDates_Error_Message);
                }
                return true;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                return false;
            }
        }

        /// <summary>
        /// Clears both dates and puts both picker bounds back to Today. The date setters apply the
        /// same Today fallback when given null.
        /// </summary>
        private void ResetDateSelectionButtons()
        {
            FinalMinDateAvailable = DateTime.Today;
            InitialMaxDateAvailable = DateTime.Today;
            InitialDate = null;
            FinalDate = null;
            RaiseSelectedButtons();
        }

        /// <summary>
        /// The six preset flags are computed from FromDate and ToDate and have no fields of their
        /// own, so they must be raised together after any date change.
        /// </summary>
        private void RaiseSelectedButtons()
        {
            RaisePropertiesChanged(nameof(IsDateTodayChecked), nameof(IsDateYesterdayChecked),
                nameof(IsDateLastWeekChecked), nameof(IsDateLast30DaysChecked),
                nameof(IsDateCurrentMonthChecked), nameof(IsDateLastMonthChecked));
        }
    }
}
