/*
 * Holds the state of a calendar scheduler bound to a view: the days with their activities, the
 * date range, the view type and an error flag. Selecting a day through CmdSelectedDay finds the
 * matching entry in Days. If that day has activities, it asks the dialog service to show an action
 * sheet, passing HasErrors and the NavigateToEvent callback along. Month selection goes to an
 * empty virtual handler that subclasses can override. Days and _dialogService must be assigned
 * before a day with activities is selected.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Gardaria.Employee.Notify.MVVM.Models.Enums;
using Gardaria.Employee.Notify.Services.IServices;

namespace Gardaria.Employee.Notify.MVVM.Models
{
    public class SchedulerItem : MvxNotifyPropertyChanged
    {
        #region Attributes

        /// <summary>
        /// Both commands are built only on first access of their property, and each takes a
        /// DateTime parameter.
        /// </summary>
        private readonly Lazy<IMvxCommand> _cmdSelectedMonth;
        private readonly Lazy<IMvxCommand> _cmdSelectedDay;
        public INotifyDialogService _dialogService;
        private ObservableCollection<Entities.DataModel.Scheduler.Base.CalendarDay> _days;
        private DateTime _monthNavMaxDate;
        private DateTime _monthNavMinDate;
        private DateTime _startDate;
        private bool _hasErrors;

        /// <summary>
        /// Handed unchanged to the dialog service, to be called with the activity chosen from the
        /// action sheet.
        /// </summary>
        public Action<Entities.DataModel.Scheduler.Base.Activity> NavigateToEvent { get; set; }

        private KnownSchedulerViewType _currentView = KnownSchedulerViewType.Normal;

        #endregion Attributes

        #region Getter / Setter

        public IMvxCommand CmdSelectedMonth => _cmdSelectedMonth.Value;

        public IMvxCommand CmdSelectedDay => _cmdSelectedDay.Value;

        public bool HasErrors
        {
            get => _hasErrors;
            set
            {
                _hasErrors = value;
                RaisePropertyChanged(() => HasErrors);
            }
        }

        public ObservableCollection<Entities.DataModel.Scheduler.Base.CalendarDay> Days
        {
            get => _days;
            set
            {
                _days = value;
                RaisePropertyChanged(() => Days);
            }
        }

        public DateTime StartDate { get => _startDate; set => SetProperty(ref _startDate, value); }

        /// <summary>
        /// Plain auto-property, so unlike StartDate, changing it raises no change notification.
        /// </summary>
        public DateTime EndDate { get; set; }

        public KnownSchedulerViewType ViewType
        {
            get => _currentView;
            set
            {
                SetProperty(ref _currentView, value);
            }
        }

        /// <summary>Gets or sets the maximum selectable year.</summary>
        public DateTime MonthYearMaxDate
        {
            get => this._monthNavMaxDate;
            set => this.SetProperty<DateTime>(ref this._monthNavMaxDate, value, nameof(MonthYearMaxDate));
        }

        /// <summary>Gets or sets the minimum selectable year.</summary>
        public DateTime MonthYearMinDate
        {
            get => this._monthNavMinDate;
            set => this.SetProperty<DateTime>(ref this._monthNavMinDate, value, nameof(MonthYearMinDate));
        }

        /// <summary>
        /// Fixed, so weeks always start on Monday whatever the culture.
        /// </summary>
        public DayOfWeek StartDay => DayOfWeek.Monday;

        #endregion Getter / Setter

        #region Constructors
        public SchedulerItem()
        {
            _cmdSelectedMonth = new Lazy<IMvxCommand>(() => new MvxCommand<DateTime>(DoSelectedMonthYear));
            _cmdSelectedDay = new Lazy<IMvxCommand>(() =>
            {
                return new MvxCommand<DateTime>(DoSelectedDay);
            });
        }


        #endregion 

        #region Methods

        public virtual void DoSelectedDay(DateTime date)
        {
            // Only the date parts are compared, so 3 May 14:30 matches a day stored as 3 May
            // 00:00. If several entries match, the first is used.
            var selectedDay = Days.FirstOrDefault(d => d.Day.Date == date.Date);
            if (selectedDay is null)
                return;

            // Days without activities open nothing, even when HasErrors is set.
            if (!selectedDay.Activities.Any())
                return;

            _dialogService.ShowActionSheet(selectedDay, HasErrors, NavigateToEvent);
        }

        /// <summary>
        /// Intentionally empty here, so picking a month has no effect unless a subclass overrides
        /// it.
        /// </summary>
        public virtual void DoSelectedMonthYear(DateTime date)
        {

        }

        #endregion 
    }
}
