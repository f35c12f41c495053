/*
 * Holds the views of one planning row and binds its title, begin time and duration to a
 * Planification. The begin-time format is built inside DelayBind. CalendarTimeZoneSetting,
 * IsFirstItem and IsFlightActivity must therefore be set before the holder first gets its data
 * context, because the format string is captured when the binding is created.
 */
using Android.Views;
using MvvmCross.Binding.BindingContext;
using Gardaria.Employee.Forms.Converters;
using Android.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using WelsaLin.Domain.Calendar.ValueObject.Base;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Calendar.Activities
{
    public class PlanningViewHolder : MvxRecyclerViewHolder
    {
        public LinearLayout FrameTime { get; }
        public TextView Description { get; }
        public TextView BeginTime { get; }
        public TextView Duration { get; }
        public View FrameTimeBottomConnection { get; }
        public string CalendarTimeZoneSetting { get; set; }
        public bool IsFirstItem { get; set; }
        public bool IsFlightActivity { get; internal set; }

        public PlanningViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
            BeginTime = itemView.FindViewById<TextView>(Resource.Id.planning_card_header_time_label_begin);
            Description = itemView.FindViewById<TextView>(Resource.Id.group_crew_card_header_crewname);
            Duration = itemView.FindViewById<TextView>(Resource.Id.group_planning_card_header_time_label_duration);
            FrameTime = itemView.FindViewById<LinearLayout>(Resource.Id.frame_time_element);
            FrameTimeBottomConnection = itemView.FindViewById<View>(Resource.Id.frame_time_bottom_connection);

            this.DelayBind(() =>
            {
                // The time zone setting becomes part of the pattern passed to the begin-time
                // converter as its parameter.
                var begin = "HH:mm (" + CalendarTimeZoneSetting + ")";
                if (IsFlightActivity && !IsFirstItem)
                {
                    // A flight row that is not the first item gets an S prefix before the time.
                    // The first item and non-flight rows keep the plain pattern.
                    begin = "S HH:mm (" + CalendarTimeZoneSetting + ")";
                }

                var set = this.CreateBindingSet<PlanningViewHolder, Planification>();
                
                set.Bind(Description).For(v => v.Text).To(vm => vm.Title);
                // The begin time comes from BeginBySettings, and both time texts pass through
                // converters that take their pattern as the conversion parameter.
                set.Bind(BeginTime).For(v => v.Text).To(vm => vm.BeginBySettings).WithConversion(new DateTimeToStringFormatConverter(), begin);
                set.Bind(Duration).For(v => v.Text).To(vm => vm.Duration).WithConversion(new TimespanToStringFormatConverter(), "{00:%h} h {00:%m} min");

                set.Apply();
            });
        }
    }
}
