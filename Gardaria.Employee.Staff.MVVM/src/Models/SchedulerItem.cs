/*
 * SchedulerItem is a bindable calendar view model whose day and month commands forward the tapped
 * date to an IMonthNavigator supplied at construction. Its events, visible date range, view mode
 * and month-picker bounds raise change notices when set, and its week starts on Monday.
 * SchedulerEvent, EventDetails and EventDescription are plain data classes describing what appears
 * on a scheduled day, from color and dates to two-column description rows.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Staff.MVVM.IViewModels.Travels.RequestStandby;

namespace Gardaria.Employee.Staff.MVVM.Models
{
    public class SchedulerItem : MvxViewModel
    {
        /// <summary>
        /// Lazy creation means each command is built once, on the first read of its property, and
        /// the same instance is returned afterwards.
        /// </summary>
        private readonly Lazy<IMvxCommand> _cmdSelectedDay;
        private readonly Lazy<IMvxCommand> _cmdSelectedMonth;
        private readonly IMonthNavigator _monthNavigation;

        private IEnumerable<SchedulerEvent> _events;

        private DateTime _monthNavMaxDate;

        private DateTime _monthNavMinDate;

        private DateTime _startDate;

        private DateTime _endDate;

        private SchedulerViewType _currentView = SchedulerViewType.Normal;

        /// <summary>
        /// The navigator is not checked for null; it is only used when a command executes.
        /// </summary>
        public SchedulerItem(IMonthNavigator monthNav)
        {
            _cmdSelectedMonth = new Lazy<IMvxCommand>(() =>
            {
                return new MvxCommand<DateTime>(DoSelectedMonthYear);
            });

            _cmdSelectedDay = new Lazy<IMvxCommand>(() =>
            {
                return new MvxCommand<DateTime>(DoSelectedDay);
            });

            _monthNavigation = monthNav;
        }

        public IMvxCommand CmdSelectedMonth
        {
            get => _cmdSelectedMonth.Value;
        }

        public IMvxCommand CmdSelectedDay
        {
            get => _cmdSelectedDay.Value;
        }

        protected void DoSelectedDay(DateTime date)
        {
            _monthNavigation.NavigateToDay(date);
        }

        protected void DoSelectedMonthYear(DateTime date)
        {
            _monthNavigation.NavigateToMonth(date);
        }

        public IEnumerable<SchedulerEvent> Events
        {
            get { return _events; }
            // SetProperty raises a notice only when the new value differs from the stored one. For
            // Events that is a reference comparison, so mutating the same sequence raises nothing.
            set { SetProperty(ref _events, value); }
        }

        public DateTime StartDate
        {
            get { return _startDate; }
            set { SetProperty(ref _startDate, value); }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set { SetProperty(ref _endDate, value); }
        }

        public SchedulerViewType ViewType
        {
            get { return _currentView; }
            set { SetProperty(ref _currentView, value); }
        }

        public DateTime MonthYearMaxDate
        {
            get { return _monthNavMaxDate; }
            set { SetProperty(ref _monthNavMaxDate, value); }
        }

        public DateTime MonthYearMinDate
        {
            get { return _monthNavMinDate; }
            set { SetProperty(ref _monthNavMinDate, value); }
        }

        /// <summary>
        /// Fixed to Monday, the same first day that TravelsSchedulerItem.NumberOfWeeks uses to
        /// count calendar rows.
        /// </summary>
        public DayOfWeek StartDay => DayOfWeek.Monday;
    }

    public class SchedulerEvent
    {
        public string Color { get; set; }

        public DateTime ScheduleDay { get; set; }

        public EventDetails Details { get; set; }

        public List<FlightTripulation> Tripulation { get; set; }

        public List<FlightInformation> Flights { get; set; }
    }

    public class EventDetails
    {
        public string ActivityIconGroup { get; set; }

        public string Color { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public string Title { get; set; }

        public string ShortDescription { get; set; }

        public string ServiceType { get; set; }

        public List<EventDescription> Description { get; set; }

        public bool IsAllDayEvent { get; set; }
    }

    /// <summary>
    /// Each EventDescription is one row of a two-column text table shown under an event's details.
    /// </summary>
    public class EventDescription
    {
        public string columnOne { get; set; }

        public string columnTwo { get; set; }
    }
}
