/*
 * Lets the user pick a departure day, and for a round trip a return day, on a calendar marked with
 * days that have no availability. Prepare stores the route and trip type. InitializeAsync then
 * starts TryLoadData, which builds the month items and asks IManagementTravels for blank days on
 * the outbound route and, for a round trip, on the reversed route. Taps arrive through
 * NavigateToDay, whose date setters copy each choice into one response object kept for the life of
 * the screen. Accepting closes with that object, while closing any other way clears both dates
 * first.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.MVVM.IViewModels.Travels.RequestStandby;
using Gardaria.Employee.Staff.MVVM.Models;
using Gardaria.Employee.Staff.MVVM.Models.Enums;
using Gardaria.Employee.Staff.MVVM.Models.Travels.Calendar;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Travels.Api.Entities.Request;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Travels.RequestStandby
{
    public class TravelsCalendarViewModel : BaseStaffViewModel, ITravelsCalendarViewModel, IMonthNavigator, IMvxViewModel<TravelsCalendarParameter, TravelsCalendarViewModelResponse>
    {
        #region Bindable properties

        private readonly IManagementTravels _managementTravels;
        private TravelsCalendarParameter _inputParameter;

        /// <summary>
        /// Filled by the DepartureDay and ReturnDay setters, so it holds the latest selection that
        /// CmdAccept returns.
        /// </summary>
        private TravelsCalendarViewModelResponse _travelsCalendarViewModelResponse = new TravelsCalendarViewModelResponse();

        private ObservableCollection<TravelsSchedulerItem> _calendarsList;
        public ObservableCollection<TravelsSchedulerItem> CalendarsList
        {
            get => _calendarsList;
            private set => SetProperty(ref _calendarsList, value);
        }

        private ObservableCollection<DateTime> _blanckDaysList;
        public ObservableCollection<DateTime> BlanckDaysList
        {
            // Created on first read so the view never binds to a null list before loading
            // finishes.
            get => _blanckDaysList ?? (_blanckDaysList = new ObservableCollection<DateTime>());
            private set => SetProperty(ref _blanckDaysList, value);
        }

        private ObservableCollection<DateTime> _blanckDaysRoundTripList;
        public ObservableCollection<DateTime> BlanckDaysRoundTripList
        {
            get => _blanckDaysRoundTripList ?? (_blanckDaysRoundTripList = new ObservableCollection<DateTime>());
            private set => SetProperty(ref _blanckDaysRoundTripList, value);
        }

        private DateTime? _departureDay;
        private DateTime? _returnDay;

        public ReturnDateState ReturnDateState => GetReturnDateState();

        public string ReturnDayFormatted => ReturnDay?.ToString("dd/MM/yyyy") ?? string.Empty;
        public string DepartureDayFormatted => DepartureDay?.ToString("dd/MM/yyyy") ?? string.Empty;

        /// <summary>
        /// A one-way trip can always be accepted; a round trip needs both dates.
        /// </summary>
        public bool IsEnabled => !IsRoundTrip || (_departureDay.HasValue && _returnDay.HasValue);
        public bool IsRoundTrip { get; set; }

        public DateTime? DepartureDay
        {
            get => _departureDay;
            set
            {
                SetProperty(ref _departureDay, value);
                _travelsCalendarViewModelResponse.DepartureDate = value;
                // The formatted text, the return state and the emptiness flag all depend on the
                // departure, so they are raised together.
                RaisePropertiesChanged(nameof(DepartureDayFormatted), nameof(ReturnDateState), nameof(IsDepartureDateEmpty));
            }
        }

        public DateTime? ReturnDay
        {
            get => _returnDay;
            set
            {
                SetProperty(ref _returnDay, value);
                _travelsCalendarViewModelResponse.ReturnDate = value;
                RaisePropertiesChanged(nameof(ReturnDayFormatted), nameof(ReturnDateState));
            }
        }

        public bool IsDepartureDateEmpty => !DepartureDay.HasValue;

        private bool isPopUpOpen;
        public bool IsPopUpOpen
        {
            get => isPopUpOpen;
            set => SetProperty(ref isPopUpOpen, value);
        }

        #endregion Bindable properties

        #region Constructor and Load

        public TravelsCalendarViewModel()
        {
            // Resolved from the MvvmCross IoC container at construction.
            _managementTravels = Mvx.IoCProvider.Resolve<IManagementTravels>();
        }

        public void Prepare(TravelsCalendarParameter parameter)
        {
            IsRoundTrip = parameter.IsRoundTrip;
            // TryLoadData reads this for the route, so Prepare must run first.
            _inputParameter = parameter;
        }

        #endregion Constructor and Load

        #region Tasks

        public MvxNotifyTask LoadDataTask { get; set; }

        public override Task InitializeAsync()
        {
            LoadDataTask = MvxNotifyTask.Create(TryLoadData);
            return Task.CompletedTask;
        }

        public async Task TryLoadData()
        {
            await TryRun(async () =>
            {
                IsBusyText = AppResources.Scheduler_Working_Label;
                // The months span from the first day of the current month to the last day of the
                // month twelve months ahead; for example, on 2024-05-20 that is 2024-05-01 to
                // 2025-05-31.
                var minDate = new DateTime(year: DateTime.Now.Year, month: DateTime.Now.Month, day: 1);
                var maxDate = new DateTime(year: DateTime.Now.AddMonths(12).Year, month: DateTime.Now.AddMonths(12).Month, day: DateTime.DaysInMonth(DateTime.Now.AddMonths(12).Year, DateTime.Now.AddMonths(12).Month));

                var items = _calendarsList;
                // Month items are built only when none exist, so a reload keeps the existing list;
                // the three new items start at the current month.
                if (items == null || items.Count == 0)
                {
                    items = new ObservableCollection<TravelsSchedulerItem>();
                    for (int i = 0; i < 3; i++)
                    {
                        var monthWeAdd = DateTime.Now.AddMonths(i);
                        // Each item is given this view model, which implements IMonthNavigator.
                        items.Add(new TravelsSchedulerItem(this)
                        {
                            Date = monthWeAdd,
                            StartDate = new DateTime(monthWeAdd.Year, monthWeAdd.Month, 1),
                            EndDate = new DateTime(monthWeAdd.Year, monthWeAdd.Month, DateTime.DaysInMonth(monthWeAdd.Year, monthWeAdd.Month)),

                            MonthYearMinDate = minDate,
                            MonthYearMaxDate = maxDate
                        });
                    }
                }

                if (CalendarsList == null)
                {
                    CalendarsList = items;
                }

                // Blank days are requested for the current year and month only, with the route as
                // given.
                var getBlankDaysBodyRequest = new GetBlankDaysRequest()
                {
                    Departure = _inputParameter.Departure,
                    Arrival = _inputParameter.Arrival,
                    Year = DateTime.Now.Year,
                    Month = DateTime.Now.Month
                };

                var blankDaysResponse = await _managementTravels.GetBlankDays(getBlankDaysBodyRequest);
                var unbookableDays = blankDaysResponse;
                BlanckDaysList = new ObservableCollection<DateTime>(unbookableDays);

                // The return leg's blank days use the same month with departure and arrival
                // swapped.
                if (_inputParameter.IsRoundTrip)
                {
                    var getBlankDaysRoundTripBodyRequest = new GetBlankDaysRequest()
                    {
                        Departure = _inputParameter.Arrival,
                        Arrival = _inputParameter.Departure,
                        Year = DateTime.Now.Year,
                        Month = DateTime.Now.Month
                    };
                    var blankDaysRoundTripResponse = await _managementTravels.GetBlankDays(getBlankDaysRoundTripBodyRequest);

                    var unbookableReturnDays = blankDaysRoundTripResponse;
                    BlanckDaysRoundTripList = new ObservableCollection<DateTime>(unbookableReturnDays);
                }

            });
            // Raised once after the TryRun call, outside the wrapped work.
            RaisePropertiesChanged(nameof(BlanckDaysRoundTripList), nameof(CalendarsList), nameof(BlanckDaysList));

        }
        #endregion Tasks

        #region Close

        public async Task<bool> Close(TravelsCalendarViewModelResponse result)
        {
            return await _navigationService.Close(this, result);
        }

        public IMvxAsyncCommand CmdAccept => new MvxAsyncCommand(CallClose);
        public async Task CallClose()
        {
            await Close(_travelsCalendarViewModelResponse);
        }

        [ExcludeFromCodeCoverage]
        public void NavigateToMonth(DateTime date)
        {
        }

        [ExcludeFromCodeCoverage]
        public void NavigateToDay(DateTime date)
        {
            // Only days from today to the same date two months ahead, both inclusive, are
            // accepted; any other date returns before anything changes.
            var minDate = DateTime.Today.Date;
            var maxDate = DateTime.Today.AddMonths(2).Date;

            if (date.Date < minDate.Date || date.Date > maxDate)
            {
                return;
            }
            if (!IsRoundTrip)
            {
                DepartureDay = date;
            }
            else
            {
                var day = new DateTime?(date);
                // On a round trip the first accepted tap always sets the departure, and later taps
                // go through SetFlightDays.
                if (_departureDay == null)
                {
                    DepartureDay = day;
                }
                else
                {
                    SetFlightDays(date);
                }
            }
            RaisePropertyChanged(nameof(IsEnabled));
        }

        [ExcludeFromCodeCoverage]
        protected override Task DoCloseAsync()
        {
            if (_travelsCalendarViewModelResponse == null)
            {
                _travelsCalendarViewModelResponse = new TravelsCalendarViewModelResponse();
            }

            // Written to the response directly, so the bound properties keep their values while
            // the caller gets null dates.
            _travelsCalendarViewModelResponse.DepartureDate = default;
            _travelsCalendarViewModelResponse.ReturnDate = default;

            return Close(_travelsCalendarViewModelResponse);
        }
        #endregion Close

        #region Private methods

        private ReturnDateState GetReturnDateState()
        {
            // Without a departure no return can be chosen; once a departure exists the state is
            // Selected when a return exists and Select until then.
            if (!DepartureDay.HasValue)
            {
                return ReturnDateState.Disabled;
            }

            if (ReturnDay.HasValue)
            {
                return ReturnDateState.Selected;
            }

            return ReturnDateState.Select;
        }

        private void SetFlightDays(DateTime date)
        {
            // A tap earlier than the departure, or any tap once a return is set, restarts the
            // selection with that day as the departure. For example, with a departure on the 10th,
            // tapping the 15th sets the return; tapping the 20th next makes it the departure and
            // clears the return. Tapping the departure day itself sets that same day as the
            // return.
            if (date < _departureDay || _returnDay != null)
            {
                DepartureDay = date;
                ReturnDay = null;
            }
            else
            {
                ReturnDay = date;
            }
        }
        #endregion
    }

    /// <summary>
    /// Route and trip type passed to Prepare; Departure and Arrival go unchanged into GetBlankDays
    /// and are swapped for the return leg.
    /// </summary>
    public class TravelsCalendarParameter
    {
        public bool IsRoundTrip { get; set; }
        public string Departure { get; set; }
        public string Arrival { get; set; }
    }
}
