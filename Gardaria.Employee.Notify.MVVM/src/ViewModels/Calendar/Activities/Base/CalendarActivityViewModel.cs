/*
 * Base view model for a calendar activity screen. Prepare takes the navigation parameter, copies
 * its begin and end times into bindable properties, and groups its planifications by day in
 * ascending date order. It then calls CustomPrepare, so a subclass override runs only after
 * Activity, Begin, End and Planifications are all set.
 */
using MvvmCross.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Models.Calendar;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using WelsaLin.Domain.Calendar.ValueObject.Base;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities.Base
{
    public abstract class CalendarActivityViewModel : BaseViewModel, IMvxViewModel<Activity>
    {
        #region Fields
        Activity _activity;
        DateTime _begin;
        DateTime _end;
        MvxObservableCollection<ObservableGroupCollection<DateTime, Planification>> _planifications;
        #endregion

        #region Public Properties
        public Activity Activity
        {
            get { return _activity; }
            set
            {
                SetProperty(ref _activity, value);
            }
        }
        public DateTime Begin
        {
            get { return _begin; }
            set
            {
                SetProperty(ref _begin, value);
            }
        }
        public DateTime End
        {
            get { return _end; }
            set
            {
                SetProperty(ref _end, value);
            }
        }
        public MvxObservableCollection<ObservableGroupCollection<DateTime, Planification>> Planifications
        {
            get { return _planifications; }
            set
            {
                SetProperty(ref _planifications, value);
            }
        }
        #endregion
        #region MvvmCross methods
        /// <summary>
        /// Prepare is async void, so the navigator does not wait for CustomPrepare to finish.
        /// Activity must be assigned first because Begin, End and GetGroupedPlanifications all read
        /// it.
        /// </summary>
        public async void Prepare(Activity parameter)
        {
            Activity = parameter;
            Begin = Activity.BeginActivity;
            End = Activity.EndActivity;
            Planifications = GetGroupedPlanifications();

            await CustomPrepare();
        }

        protected virtual async Task CustomPrepare()
        {
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Groups by the date part of BeginBySettings, so planifications at 08:00 and at 21:30 on
        /// the same day share one group keyed at midnight of that day. Items inside a group keep
        /// their source order.
        /// </summary>
        private MvxObservableCollection<ObservableGroupCollection<DateTime, Planification>> GetGroupedPlanifications()
        {
            return Activity.Planifications.GroupBy(c => c.BeginBySettings.Date)
                                             .OrderBy(c => c.Key)
                                             .Select(s => new ObservableGroupCollection<DateTime, Planification>(s))
                                             .ToMvxObservableCollection();
        }
        #endregion
    }
}
