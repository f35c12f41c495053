/*
 * Lists one activity's plannings under sticky date headers, mixing activity rows and planning rows
 * in the same list. Each position's view type depends on whether its item is a Planification, and
 * both creation and binding branch on that type. The adapter's Activity property decides the
 * time-zone label and the color of planning rows, while activity rows take their color from the
 * bound activity. Headers are hidden when the source holds a single date group, and a planning
 * row's bottom connector is hidden for the last planning of its day.
 */
using System;
using System.Globalization;
using System.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.Converters;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Calendar.Activities;
using Gardaria.Employee.Notify.MVVM.Extensions;
using WelsaLin.CrossCutting.Extensions;
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using WelsaLin.Domain.Calendar.ValueObject.Base;
using WelsaLin.Domain.Calendar.ValueObject.Settings;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities
{
    public class PlanningAdapter : StickyHeaderRecyclerAdapter<DateTime, Planification>
    {
        #region Enums

        //This Is the Header View Type
        private const int ActivityKey = 1;

        //This Is the Item View Type
        private const int PlanningKey = 2;

        #endregion

        #region Properties

        public Activity Activity { get; set; }

        #endregion

        #region Constructors

        public PlanningAdapter(SectionCallback<DateTime> sectionCallback,
            RecyclerSectionItemDecoration<DateTime> headerDecoration) :
            base(sectionCallback, headerDecoration)
        {
        }

        #endregion

        #region Methods

        public override void BindHeader(RecyclerView.ViewHolder holder, DateTime headerItem)
        {
            base.BindHeader(holder, headerItem);
            // With one group in OriginalSource the header is hidden and given 0 by 0 layout
            // params, so it takes no space. Otherwise -1 and -2 restore MATCH_PARENT width and
            // WRAP_CONTENT height, which a recycled holder needs after it was collapsed.
            if (OriginalSource.Count == 1)
            {
                holder.ItemView.Visibility = ViewStates.Gone;
                holder.ItemView.LayoutParameters = new ViewGroup.LayoutParams(0, 0);
            }
            else
            {
                holder.ItemView.Visibility = ViewStates.Visible;
                holder.ItemView.LayoutParameters = new ViewGroup.LayoutParams(-1, -2);
            }
        }

        private readonly StringToColorConverter _colorConverter = new StringToColorConverter();

        public override RecyclerView.ViewHolder OnCreateItemViewHolder(LayoutInflater inflater, ViewGroup parent,
            int viewType)
        {
            View view = null;
            MvxAndroidBindingContext bindingContext = new MvxAndroidBindingContext(parent.Context,
                BindingContext.LayoutInflaterHolder);
            switch (viewType)
            {
                case ActivityKey:
                    view = InflateViewForHolder(parent, Resource.Layout.layout_planning_header_item, bindingContext);
                    return new ActivityViewHolder(view, bindingContext);
                case PlanningKey:
                    view = InflateViewForHolder(parent, Resource.Layout.layout_planning_item, bindingContext);
                    return new PlanningViewHolder(view, bindingContext);
                default:
                    return new MvxRecyclerViewHolder(view, bindingContext);
            }
        }

        /// <summary>
        /// The holder type was picked by GetViewTypeForItem from the same item, so an
        /// ActivityViewHolder row carries the non-Planification item, cast to Activity here; the
        /// passed item is not used.
        /// </summary>
        public override void BindItem(RecyclerView.ViewHolder holder, Planification item, int position)
        {
            //Get the item of adapter class
            var model = GetItem(position);

            //Check if the item is an header
            if (holder is ActivityViewHolder activityViewHolder)
            {
                //Header Type
                var activity = (Activity) model;
                ApplyActivityStyles(activityViewHolder, activity, position);
                return;
            }

            if (!(holder is PlanningViewHolder planningViewHolder))
                return;

            //Another type
            var planning = (Planification) model;
            ApplyPlanningStyles(planningViewHolder, planning, position);
        }

        /// <summary>
        /// Any item that is not a Planification, including the activity row, is typed ActivityKey.
        /// </summary>
        public override int GetViewTypeForItem(int position)
        {
            //Get the item of adapter class
            var model = GetItem(position);

            //Check is header
            return model is Planification ? PlanningKey : ActivityKey;
        }

        /// <summary>
        /// The time-zone check looks at the adapter's Activity property, while the color comes from
        /// the activity being bound. Example: with the user time-zone setting and a non-flight
        /// Activity, the label shows the base time zone's description; with a FlightActivity it
        /// shows the setting's own description.
        /// </summary>
        private void ApplyActivityStyles(ActivityViewHolder viewHolder, Activity activity, int position)
        {
            if (CalendarSettings.TimeZone == WelsaLin.Domain.Calendar.ValueObject.Settings.CalendarTimeZone.TimeZoneUser &&
                !(Activity is FlightActivity))
            {
                viewHolder.CalendarTimeZoneSetting = WelsaLin.Domain.Calendar.ValueObject.Settings.CalendarTimeZone.TimeZoneBase.GetDescription();
            }
            else
            {
                viewHolder.CalendarTimeZoneSetting = CalendarSettings.TimeZone.GetDescription();
            }

            viewHolder.DataContext = activity;
            // The background must be a GradientDrawable for the cast to succeed; only its fill
            // color is changed.
            var color = (Color) _colorConverter.Convert(activity.Color, typeof(Color), null, CultureInfo.CurrentCulture);
            ((GradientDrawable) viewHolder.FrameTime.Background)?.SetColor(color);
        }

        private void ApplyPlanningStyles(PlanningViewHolder viewHolder, Planification planning, int position)
        {
            viewHolder.IsFlightActivity = Activity is FlightActivity;
            // True only for the row at adapter position 1, not for position 0.
            viewHolder.IsFirstItem = position == 1;
            if (CalendarSettings.TimeZone == WelsaLin.Domain.Calendar.ValueObject.Settings.CalendarTimeZone.TimeZoneUser &&
                !(Activity is FlightActivity))
            {
                viewHolder.CalendarTimeZoneSetting = WelsaLin.Domain.Calendar.ValueObject.Settings.CalendarTimeZone.TimeZoneBase.GetDescription();
            }
            else
            {
                viewHolder.CalendarTimeZoneSetting = CalendarSettings.TimeZone.GetDescription();
            }
            viewHolder.DataContext = planning;

            // Finds this planning's day group by matching its BeginBySettings date against the
            // group keys.
            var planningGroup = OriginalSource.FirstOrDefault(g => g.Key == planning.BeginBySettings.Date);
            if (planning?.Duration == TimeSpan.Zero)
                viewHolder.Duration.Text = string.Empty;

            // Example: in a day group of three plannings, the one at index 2 equals 3 - 1, so its
            // bottom connector is hidden. If no group matched, both sides are null and compare
            // equal, so the connector is hidden too.
            if (planningGroup?.IndexOf(planning) == planningGroup?.Count() - 1)
                viewHolder.FrameTimeBottomConnection.Visibility = ViewStates.Gone;
            else
                viewHolder.FrameTimeBottomConnection.Visibility = ViewStates.Visible;

            // Planning rows use the Activity property's color, not a color of their own, for both
            // the time frame and its bottom connector.
            var color = (Color) _colorConverter.Convert(Activity.Color, typeof(Color), null, CultureInfo.CurrentCulture);
            ((GradientDrawable) viewHolder.FrameTime.Background)?.SetColor(color);
            viewHolder.FrameTimeBottomConnection.SetBackgroundColor(color);
        }

        #endregion
    }
}
