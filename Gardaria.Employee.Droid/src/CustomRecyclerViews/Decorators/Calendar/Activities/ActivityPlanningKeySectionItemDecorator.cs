/*
 * Draws date section headers over a planning list from a DateTime header value. The base
 * decoration inflates the header layout once and refills it before each draw.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Calendar.Activities
{
    public class ActivityPlanningKeySectionItemDecorator : RecyclerSectionItemDecoration<DateTime>
    {
        private TextView _activityDate;

        public ActivityPlanningKeySectionItemDecorator(ISectionCallback<DateTime> sectionCallback) : base(sectionCallback)
        {
        }

        public override void BindHeader(DateTime itemHeader, View view)
        {
            _activityDate = view.FindViewById<TextView>(Resource.Id.planning_card_header_time_begin);
            // Shows the day, month and four-digit year and drops the time of day. The slashes
            // follow the current culture's date separator.
            _activityDate.Text = itemHeader.ToString("dd/MM/yyyy");
        }

        public sealed override View InflateHeaderView(ViewGroup parent)
        {
            return LayoutInflater.From(parent.Context)?.Inflate(Resource.Layout.activity_planning_group_card_header, parent, false);
        }
    }
}
