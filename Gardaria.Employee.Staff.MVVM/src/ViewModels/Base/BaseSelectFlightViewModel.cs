/*
 * Runs a flight-picking screen. It keeps a FlightsRequest, shows a strip of days from today
 * through two months ahead, and reloads the flight list when a day is tapped or a refresh is
 * pulled. Concrete subclasses decide how blank days and flights are loaded and what happens when a
 * flight is picked. InitializeAsync starts both loads as notify tasks that the view can bind to.
 * TryGetFlights and GetFlights are helpers for those loaders: the first handles the busy flag, the
 * list and the no-flights message, and the second turns request dates into strings before calling
 * the travels service.
 */
namespace Gardaria.Employee.Staff.MVVM.ViewModels.Base
{
    using Api;
    using Api.Entities.Response;
    using Gardaria.Employee.Staff.Travels.Api.Entities.Request;
    using Gardaria.Employee.Staff.Travels.Api.Entities.Response;
    using Entities.Enums;
    using BL.IManagement;
    using FluentDateTime;
    using Models;
    using Models.Travels;
    using MvvmCross;
    using MvvmCross.Commands;
    using MvvmCross.ViewModels;
    using Gardaria.Employee.Staff.Resources;
    using IViewModels.Base;
    using Gardaria.Employee.Services.Extensions;
    using Gardaria.Employee.Staff.MVVM.ViewModels.Travels;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Threading.Tasks;

    public abstract class BaseSelectFlightViewModel : BaseStaffViewModel, IBaseTravelsSelectFlightViewModel
    {
        #region Variables

        protected readonly IManagementTravels _managementTravels;
        /// <summary>
        /// Dates that have no flights. MakeDaysList compares their date part and DaySelected
        /// compares full DateTime values, and both mark a match as Unavailable.
        /// </summary>
        protected DateTime[] _blankDaysList;
        private string _errorMessageDescription;
        private string _errorMessageTryAgain;
        private bool _isRefreshing;
        protected bool _isErrorLabelVisible;
        private SelectFlightDay _centeredItem;
        private ObservableCollection<SelectFlightDay> _days;
        private IEnumerable<SelectFlightItem> _flightList;

        #endregion Variables

        #region Metodos que se tienen que crear en General

        /// <summary>
        /// Hooks that each concrete screen supplies. InitializeAsync runs TryLoadBlankDaysTask.
        /// DaySelected, DoRefreshData and TryLoadFlightTask call LoadFlightsList, and
        /// CmdFlightSelected calls FlightSelected.
        /// </summary>
        public abstract Task TryLoadBlankDaysTask();
        protected abstract Task FlightSelected(SelectFlightItem flight);
        protected abstract Task LoadFlightsList(FlightsRequest flightsRequest);

        #endregion Metodos que se tienen que crear en General

        #region Getters & Setters Base Select Flight

        protected virtual DateTime SelectedDate { get; set; }
        protected virtual FlightsRequest FlightsRequest { get; set; }
        /// <summary>
        /// These getters dereference FlightsRequest and its Origin or Destination, so all three
        /// must be set before the view reads them.
        /// </summary>
        public string OriginAirportIata => FlightsRequest.Origin.Id;
        public string OriginAirportName => FlightsRequest.Origin.Name;
        public string DestinationAirportIata => FlightsRequest.Destination.Id;
        public string DestinationAirportName => FlightsRequest.Destination.Name;
        public TravelType TravelType => FlightsRequest.TravelType;
        /// <summary>
        /// Chooses which request date DaySelected writes: ArrivalDate when true, DepartureDate when
        /// false.
        /// </summary>
        public bool SelectInbound { get; set; }

        public string ErrorMessageDescription
        {
            get => _errorMessageDescription;
            set => SetProperty(ref _errorMessageDescription, value);
        }
        public string ErrorMessageTryAgain
        {
            get => _errorMessageTryAgain;
            set => SetProperty(ref _errorMessageTryAgain, value);
        }
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }
        public bool IsErrorLabelVisible
        {
            get => _isErrorLabelVisible;
            // Only subclasses can set this. ShowFlightsError and ShowConnectionError turn it on,
            // and TryGetFlights turns it off before each load.
            protected set => SetProperty(ref _isErrorLabelVisible, value);
        }
        public SelectFlightDay CenteredItem
        {
            get => _centeredItem;
            set => SetProperty(ref _centeredItem, value);
        }
        public ObservableCollection<SelectFlightDay> Days
        {
            get => _days;
            set => SetProperty(ref _days, value);
        }
        public IEnumerable<SelectFlightItem> FlightList
        {
            // Never returns null: an unset list reads as an empty array, so Any() calls on it need
            // no null check.
            get => _flightList ?? Array.Empty<SelectFlightItem>();
            set => SetProperty(ref _flightList, value);
        }

        #endregion Getters & Setters Base Select Flight

        #region Commands

        /// <summary>
        /// Each read builds a new command. CmdDaySelected can run only when not busy and the day is
        /// Normal, so Selected and Unavailable days cannot be tapped.
        /// </summary>
        public IMvxAsyncCommand CmdRefreshFlights => new MvxAsyncCommand(DoRefreshData);
        public IMvxAsyncCommand<SelectFlightDay> CmdDaySelected => new MvxAsyncCommand<SelectFlightDay>(
            DaySelected,
            day => !IsBusy && day.IsNormal
        );
        public IMvxAsyncCommand<SelectFlightItem> CmdFlightSelected => new MvxAsyncCommand<SelectFlightItem>(
            FlightSelected,
            day => !IsBusy
        );

        #endregion Commands

        #region Tasks

        public MvxNotifyTask LoadBlankDaysTask { get; set; }
        public MvxNotifyTask LoadFlightTask { get; set; }

        #endregion Tasks

        #region BaseviewModel

        protected BaseSelectFlightViewModel()
        {
            _managementTravels = Mvx.IoCProvider.Resolve<IManagementTravels>();
        }

        public override Task InitializeAsync()
        {
            // MvxNotifyTask.Create starts each task at once. Neither is awaited here, so both
            // loads run while base initialization continues.
            LoadBlankDaysTask = MvxNotifyTask.Create(TryLoadBlankDaysTask);
            LoadFlightTask = MvxNotifyTask.Create(TryLoadFlightTask);
            return base.InitializeAsync();
        }

        #endregion BaseviewModel

        #region Common libre

        public async Task TryLoadFlightTask()
        {
            await LoadFlightsList(FlightsRequest);
        }

        public async Task DoRefreshData()
        {
            // Stops a second reload from starting while one is refreshing or a busy load is
            // running.
            if (IsRefreshing || IsBusy) return;

            // While IsRefreshing is true, TryGetFlights keeps the current list on screen and
            // leaves IsBusy alone.
            IsRefreshing = true;
            await LoadFlightsList(FlightsRequest);
            IsRefreshing = false;
        }

        /// <summary>
        /// Builds one day per entry of GetStandbysDays, starting from now. A day that matches the
        /// request date is Selected, a day in _blankDaysList is Unavailable, and every other day is
        /// Normal. _blankDaysList must be set before this runs.
        /// </summary>
        protected IEnumerable<SelectFlightDay> MakeDaysList(DateTime dateTimeFlightsRequest, DateTime departureDate)
        {
            var days = new List<SelectFlightDay>();

            var numDays = GetStandbysDays();

            for (var i = 0; i < numDays; i++)
            {
                var date = DateTime.Now.AddDays(i);

                var status = SelectFlightDay.FlightDayStatus.Normal;

                if (date.Date == dateTimeFlightsRequest.Date)
                    status = SelectFlightDay.FlightDayStatus.Selected;
                else if (date.Date < DateTime.Today.Date || _blankDaysList.Contains(date.Date))
                    status = SelectFlightDay.FlightDayStatus.Unavailable;

                var day = new SelectFlightDay(date)
                {
                    Status = status
                };

                days.Add(day);
            }

            // When no day matched the request date, the earliest Normal day is selected. If there
            // is none, the day equal to departureDate is used. That comparison uses departureDate
            // as given, so it matches only when its time part is midnight. At least one of the two
            // must exist. SelectedDate is written only on this path.
            if (!days.Any(d => d.IsSelected))
            {
                var dayToSelect = days
                    .Where(d => d.IsNormal)
                    .OrderBy(d => d.Value)
                    .FirstOrDefault();

                dayToSelect ??= days.FirstOrDefault(d => d.Value.Date == departureDate);

                dayToSelect.Status = SelectFlightDay.FlightDayStatus.Selected;
                SelectedDate = dayToSelect.Value;
            }

            return days;
        }

        protected virtual async Task DaySelected(SelectFlightDay day)
        {
            // CanPerformApiOperation already shows an alert when offline. ShowConnectionError also
            // empties the list and shows the error label.
            if (!CanPerformApiOperation())
            {
                ShowConnectionError();
                return;
            }

            // Clears the previous selection. Days already Unavailable are skipped, so they stay
            // Unavailable, and blank days are marked again.
            foreach (var _day in Days.Where(_d => !_d.IsUnavailable))
            {
                _day.Status = SelectFlightDay.FlightDayStatus.Normal;

                var blankDay = _blankDaysList.FirstOrDefault(bday => bday == _day.Value);

                if (blankDay == _day.Value)
                    _day.Status = SelectFlightDay.FlightDayStatus.Unavailable;
            }

            day.Status = SelectFlightDay.FlightDayStatus.Selected;
            CenteredItem = day;
            SelectedDate = day.Value;

            // The tapped date goes into the request before reloading, so LoadFlightsList searches
            // that day.
            if (SelectInbound)
                FlightsRequest.ArrivalDate = day.Value;
            else
                FlightsRequest.DepartureDate = day.Value;

            await LoadFlightsList(FlightsRequest);
        }

        protected override async Task GoMainTravels()
        {
            await _navigationService.PopToViewModel<MainTravelsViewModel>();
            // The analytics call runs on the thread pool after the navigation pop has finished.
            await Task.Run(() => _managementStaffAnalytics.TrackStandbyPurchaseCancelled(UserName, CurrentPage)).ConfigureAwait(false);
        }

        protected void ShowFlightsError()
        {
            ErrorMessageDescription = AppResources.Travels_SelectFight_NoFlightsAvailable;
            ErrorMessageTryAgain = AppResources.Travels_SelectFight_NoFlightsTryAgain;
            IsErrorLabelVisible = true;
        }

        protected void ShowConnectionError()
        {
            ErrorMessageDescription = AppResources.Travels_SelectFight_NoConnectionAvailable;
            ErrorMessageTryAgain = AppResources.Travels_SelectFight_NoConnectionTryAgain;
            // A visible list is cleared so that old flights are not shown next to the connection
            // error.
            if (FlightList.Any())
                FlightList = Array.Empty<SelectFlightItem>();
            IsErrorLabelVisible = true;
        }

        /// <summary>
        /// Counts calendar days from today to the same day two months ahead, both days included.
        /// Example: from the 15th of a 31-day month followed by a 28-day month, 31 + 28 = 59 days,
        /// plus 1 gives 60 entries.
        /// </summary>
        protected int GetStandbysDays()
        {
            var startDateToDiff = DateTime.Now.Date;
            var endDateToDiff = DateTime.Now.AddMonths(2).Date;
            var diffDaysToDiff = endDateToDiff.Subtract(startDateToDiff).Days;
            return diffDaysToDiff + 1;
        }

        /// <summary>
        /// Wraps one load. A normal load clears the list and sets IsBusy. A refresh keeps the list
        /// and leaves IsBusy as it is. With newThread, the body runs on the thread pool.
        /// </summary>
        protected async Task TryGetFlights(Func<Task> body, bool newThread = false)
        {
            try
            {
                if (!IsRefreshing)
                    FlightList = Array.Empty<SelectFlightItem>();

                IsErrorLabelVisible = false;

                if (!IsBusy && !IsRefreshing)
                    IsBusy = true;

                if (newThread)
                    await Task.Run(body);
                else
                    await body();
            }
            catch (Exception ex)
            {
                // The error is reported and the list emptied, so the finally block below also
                // shows the no-flights label.
                ProcessException(ex);
                FlightList = Array.Empty<SelectFlightItem>();
            }
            finally
            {
                // Runs after success and after failure. An empty result always shows the
                // no-flights message, and IsBusy ends false even if it was already true on entry.
                if (!FlightList.Any())
                    ShowFlightsError();

                IsBusy = false;
            }
        }

        protected async Task<ResponseFlightsDto> GetFlights(FlightsRequest flightsRequest)
        {
            // Dates are sent as invariant MM/dd/yyyy strings. For example, month 3, day 5 becomes
            // "03/05/" followed by the four-digit year. A null ArrivalDate stays null.
            var requestWithStringDate = new FlightsStringDateRequest
            {
                ArrivalDate = flightsRequest.ArrivalDate?.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture),
                DepartureDate = flightsRequest.DepartureDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture),
                Destination = flightsRequest.Destination,
                FlightType = flightsRequest.FlightType,
                Origin = flightsRequest.Origin,
                TravelType = flightsRequest.TravelType
            };
            return await _managementTravels.GetFlights(requestWithStringDate);
        }

        #endregion Common libre
    }
}
