using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using FFImageLoading.Extensions;
using MvvmCross.Commands;
using Gardaria.Employee.Droid.Controls.Calendar.Activities;
using Gardaria.Employee.Droid.Controls.Calendar.Adapters;
using Gardaria.Employee.Notify.MVVM.Models.Calendar;
using WelsaLin.Domain.MedicalManagement.ValueObject;
using Xamarin.Essentials;

namespace Gardaria.Employee.Droid.Controls.Calendar
{
    /// <summary>
    /// Month calendar: a row of weekday names (Monday first), a pager with the current month and
    /// the next one as grids of day cells, and under it the panel with the activities of the day
    /// last tapped. Tapping an activity (or one of its flights) runs
    /// <see cref="SelectedActivityCommand"/> with the activity; the panel's links run
    /// <see cref="SelectedDayMemosCommand"/> and <see cref="NavigateToMedicalLeaves"/>.
    /// </summary>
    public class CalendarView : LinearLayout
    {
        private const int WeekdayHeaderHeight = 24;

        private ViewPager _monthPager;
        private MonthPagerAdapter _monthPagerAdapter;
        private ActivitiesContainer _activitiesContainer;
        private IEnumerable<CalendarItem> _days;
        private CalendarItem _selectedDay;

        /// <summary>
        /// Raised when the month shown changes; <see cref="SelectedMonth"/> holds the new one.
        /// </summary>
        public event EventHandler OnSelectedMonthChanged;

        /// <summary>
        /// First day of the month shown.
        /// </summary>
        public DateTime SelectedMonth { get; private set; }

        public IEnumerable<CalendarItem> Days
        {
            get => _days;
            set
            {
                _days = value;
                _monthPagerAdapter.Days = value;

                // The panel follows the new data of the day it shows.
                if (_selectedDay != null && value != null)
                {
                    DaySelected(value.FirstOrDefault(d => d.Day.Date == _selectedDay.Day.Date));
                }
            }
        }

        public IMvxCommand<CalendarActivity> SelectedActivityCommand { get; set; }

        public IMvxCommand<CalendarItem> SelectedDayMemosCommand { get; set; }

        public IMvxCommand NavigateToMedicalLeaves { get; set; }

        /// <summary>
        /// The medical leave in force; the panel's link turns red on the days it covers.
        /// </summary>
        public MedicalLeave ActiveMedicalLeave
        {
            get => _activitiesContainer.ActiveMedicalLeave;
            set => _activitiesContainer.ActiveMedicalLeave = value;
        }

        public IMvxCommand<CalendarFlight> PositionalFlightCancellationRequestCommand
        {
            get => _activitiesContainer.PositionalFlightCancellationRequestCommand;
            set => _activitiesContainer.PositionalFlightCancellationRequestCommand = value;
        }

        public CalendarView(Context context) : base(context)
        {
            Initialize();
        }

        public CalendarView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        protected CalendarView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Shows the day's activities in the panel, each followed by its flights; a day without
        /// entry (null) hides the panel.
        /// </summary>
        public void DaySelected(CalendarItem day)
        {
            _selectedDay = day;
            _activitiesContainer.DataContext = day;

            if (day == null)
            {
                _activitiesContainer.Visibility = ViewStates.Gone;
                return;
            }

            var rows = new List<object>();
            foreach (var activity in day.Activities ?? Enumerable.Empty<CalendarActivity>())
            {
                rows.Add(activity);
                rows.AddRange(activity.Flights ?? Enumerable.Empty<CalendarFlight>());
            }

            // The height returned is capped at the panel's current one, so the panel is first laid
            // out over all the room under the weekday header, whatever day was chosen before.
            var room = Math.Max(0, Height - PaddingTop - PaddingBottom - WeekdayHeaderHeight.DpToPixels());
            _activitiesContainer.Visibility = ViewStates.Visible;
            _activitiesContainer.Measure(MeasureSpec.MakeMeasureSpec(Width - PaddingLeft - PaddingRight, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(room, MeasureSpecMode.Exactly));
            _activitiesContainer.Layout(PaddingLeft, Height - PaddingBottom - room, Width - PaddingRight, Height - PaddingBottom);
            var height = _activitiesContainer.SetActivitiesAndCalculateHeight(rows);
            if (height > 0 && _activitiesContainer.LayoutParameters != null)
            {
                _activitiesContainer.LayoutParameters.Height = height;
                _activitiesContainer.RequestLayout();
            }
        }

        private void Initialize()
        {
            Orientation = Orientation.Vertical;
            SelectedMonth = FirstDayOfMonth(0);

            AddView(CreateWeekdayHeader());

            _monthPager = new ViewPager(Context)
            {
                Id = GenerateViewId(),
                LayoutParameters = new LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 1f)
            };
            _monthPager.PageSelected += OnMonthPageSelected;
            AddView(_monthPager);

            _activitiesContainer = new ActivitiesContainer(Context)
            {
                Visibility = ViewStates.Gone,
                LayoutParameters = new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            };
            _activitiesContainer.OnItemSelected += OnActivitySelected;
            _activitiesContainer.OnSelectedDayMemos += OnSelectedDayMemos;
            _activitiesContainer.OnNavigateToMedicalLeaves += OnNavigateToMedicalLeaves;
            AddView(_activitiesContainer);

            var activity = Context as FragmentActivity ?? Platform.CurrentActivity as FragmentActivity;
            _monthPagerAdapter = new MonthPagerAdapter(activity?.SupportFragmentManager, this);
            _monthPager.Adapter = _monthPagerAdapter;
        }

        private View CreateWeekdayHeader()
        {
            var header = new LinearLayout(Context)
            {
                Orientation = Orientation.Horizontal,
                LayoutParameters = new LayoutParams(ViewGroup.LayoutParams.MatchParent, WeekdayHeaderHeight.DpToPixels())
            };

            var names = CultureInfo.CurrentUICulture.DateTimeFormat.AbbreviatedDayNames;
            for (var i = 0; i < 7; i++)
            {
                // AbbreviatedDayNames starts on Sunday; the grid starts on Monday.
                var weekday = new TextView(Context)
                {
                    Text = names[(i + 1) % 7].ToUpperInvariant(),
                    Gravity = GravityFlags.Center,
                    LayoutParameters = new LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 1f)
                };
                weekday.SetTextColor(Color.ParseColor("#4D4D4D"));
                header.AddView(weekday);
            }

            return header;
        }

        private void OnMonthPageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            SelectedMonth = FirstDayOfMonth(e.Position);
            DaySelected(null);
            OnSelectedMonthChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnActivitySelected(object sender, SelectedEventArgs e)
        {
            var activity = e.SelectedItem as CalendarActivity;
            if (activity == null && e.SelectedItem is CalendarFlight flight)
            {
                // A flight row opens the activity it belongs to.
                activity = _selectedDay?.Activities?.FirstOrDefault(a => a.Flights != null && a.Flights.Contains(flight));
            }

            if (activity != null && SelectedActivityCommand != null && SelectedActivityCommand.CanExecute(activity))
            {
                SelectedActivityCommand.Execute(activity);
            }
        }

        private void OnSelectedDayMemos(object sender, SelectedEventArgs e)
        {
            if (e.SelectedItem is CalendarItem day && SelectedDayMemosCommand != null && SelectedDayMemosCommand.CanExecute(day))
            {
                SelectedDayMemosCommand.Execute(day);
            }
        }

        private void OnNavigateToMedicalLeaves(object sender, SelectedEventArgs e)
        {
            if (NavigateToMedicalLeaves != null && NavigateToMedicalLeaves.CanExecute())
            {
                NavigateToMedicalLeaves.Execute();
            }
        }

        /// <summary>
        /// The first day of the month <paramref name="monthDifference"/> months from the current
        /// one, counted in UTC as the month grids do.
        /// </summary>
        private static DateTime FirstDayOfMonth(int monthDifference)
        {
            var month = DateTime.UtcNow.AddMonths(monthDifference);
            return new DateTime(month.Year, month.Month, 1);
        }
    }
}
