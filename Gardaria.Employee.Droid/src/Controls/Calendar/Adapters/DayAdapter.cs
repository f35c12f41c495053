/*
 * Renders one month of a calendar grid, offset from the current UTC month by a fixed number of
 * months. Assigning Days keeps only entries of that month and replaces the items with six weeks of
 * dates starting at the month's first day, so every cell is bound to a DateTime. Each cell shows
 * its day number, greys out dates of other months, marks today, and draws up to three activities
 * plus a "more" marker. Tapping a cell looks its date up in the filtered days and passes the match
 * to the owning CalendarView.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using FFImageLoading.Extensions;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Xamarin.Essentials;
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Droid.Controls.Calendar.Activities;
using Gardaria.Employee.Droid.Controls.Calendar.ViewHolders;
using Gardaria.Employee.Droid.Controls.Images;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Notify.MVVM.Models.Calendar;
using WelsaLin.CrossCutting.Extensions;

namespace Gardaria.Employee.Droid.Controls.Calendar.Adapters
{
    public class DayAdapter : MvxRecyclerAdapter
    {
        private readonly int _monthDifference;

        /// <summary>
        /// Recomputed from the current UTC time on each read; for example, with _monthDifference 1
        /// and a current date in March, it yields a date in April.
        /// </summary>
        public DateTime CurrentMonth => DateTime.UtcNow.AddMonths(_monthDifference);

        public CalendarView Control { get; set; }
        public MvxRecyclerView ParentRecyclerView { get; internal set; }

        private IEnumerable<CalendarItem> _days;
        public IEnumerable<CalendarItem> Days
        {
            get => _days;
            set
            {
                // A null assignment is ignored, so the previous days and items stay in place.
                if (value == null)
                {
                    return;
                }

                // This is a deferred LINQ query, so the month filter runs again each time the
                // sequence is enumerated.
                _days = value.Where(d => d.Day.Month == DateTime.UtcNow.AddMonths(_monthDifference).Month);
                // The grid items are dates rather than CalendarItem objects, and OnBindViewHolder
                // looks up the activities for each date.
                ItemsSource = DateTimeExtensions.GetMonthDaysInSixWeeks(new DateTime(CurrentMonth.Year, CurrentMonth.Month, 1));
                NotifyDataSetChanged();
            }
        }

        public DayAdapter(int monthDifference, CalendarView control)
        {
            Control = control;
            _monthDifference = monthDifference;
        }

        public sealed override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);
            var itemBindingContext = InflateViewForHolder(parent, Resource.Layout.item_month_day, bindingContext);
            return new DayViewHolder(itemBindingContext, bindingContext, this);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is DayViewHolder self == false)
            {
                return;
            }

            DateTime context;

            // Items that are not DateTime values leave the holder unbound.
            var item = GetItem(position);
            if (item is DateTime)
            {
                context = (DateTime)item;
            }
            else
            {
                return;
            }

            self.DataContext = context;
            self.Date.Text = context.Day.ToString();
            // Padding dates from the neighbouring months are drawn in light grey.
            self.Date.SetTextColor(context.Month == CurrentMonth.Month ? Color.Black : Color.ParseColor("#dddddd"));
            // Detaching before attaching keeps a recycled holder from firing OnCellClick twice.
            self.Click -= OnCellClick;
            self.Click += OnCellClick;

            if (context == DateTime.Now.Date)
            {
                self.Date.SetBackgroundResource(Resource.Drawable.round);
            }
            else
            {
                self.Date.Background = null;
            }

            // A recycled holder still holds the views added for its previous date, so all four
            // slots are emptied before they are refilled.
            self.ActivitiesListLayout1.RemoveAllViews();
            self.ActivitiesListLayout2.RemoveAllViews();
            self.ActivitiesListLayout3.RemoveAllViews();
            self.MoreActivitiesLayout.RemoveAllViews();

            // This is the CalendarItem whose date equals this cell's date. Cells without a match,
            // such as padding days, show no activities.
            var activities = Days.FirstOrDefault(d => d.Day.Date == context)?.Activities;
            if (activities == null)
            {
                return;
            }

            // Only the first three activities are shown, each placed in a slot by its list index.
            // With five activities, indices 0 to 2 fill the three layouts, the loop stops at index
            // 3, and the count of 5 adds the more marker below.
            foreach (var activity in activities)
            {
                if (activities.IndexOf(activity) >= 3)
                {
                    break;
                }

                switch (activities.IndexOf(activity))
                {
                    case 0:
                        self.ActivitiesListLayout1.AddView(CreateActivityItem(activity));
                        break;
                    case 1:
                        self.ActivitiesListLayout2.AddView(CreateActivityItem(activity));
                        break;
                    case 2:
                        self.ActivitiesListLayout3.AddView(CreateActivityItem(activity));
                        break;
                    default:
                        break;
                }
            }

            if (activities.Count > 3)
            {
                self.MoreActivitiesLayout.AddView(CreateMoreActivityItem());
            }
        }

        private void OnCellClick(object sender, EventArgs e)
        {
            if (sender is DayViewHolder == false)
            {
                return;
            }

            var dayViewHolder = (DayViewHolder)sender;
            var date = (DateTime)dayViewHolder.DataContext;
            // This is null when the tapped date has no entry, for example a grey padding day, and
            // that null is passed to DaySelected unchanged.
            var calendarItem = _days.FirstOrDefault(d => d.Day.Date == date.Date);
            Control.DaySelected(calendarItem);
        }

        /// <summary>
        /// Builds the small "more activities" indicator: an 8dp SVG icon centred in a full-size
        /// horizontal container.
        /// </summary>
        private static Android.Views.View CreateMoreActivityItem()
        {
            var viewContainer = new Android.Widget.LinearLayout(Platform.CurrentActivity);
            viewContainer.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(
                ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            viewContainer.Orientation = Android.Widget.Orientation.Horizontal;
            viewContainer.SetGravity(GravityFlags.Center);

            var imageActivity = new SvgImageView(Platform.CurrentActivity, new System.Drawing.Size(8.DpToPixels(), 8.DpToPixels()));
            var imageLayout = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            imageActivity.LayoutParameters = imageLayout;
            imageActivity.SvgAssembly = ResourceAssembly.Calendar.ToString();
            imageActivity.SvgName = "more_activities.svg";

            viewContainer.AddView(imageActivity);
            return viewContainer;
        }

        private static Android.Views.View CreateActivityItem(CalendarActivity activity)
        {
            var itemLayout = new Android.Widget.LinearLayout.LayoutParams(
                ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            var activityView = new CalendarActivityFrame(Platform.CurrentActivity)
            {
                LayoutParameters = itemLayout
            };
            activityView.FillForActivity(activity);
            return activityView;
        }
    }
}
