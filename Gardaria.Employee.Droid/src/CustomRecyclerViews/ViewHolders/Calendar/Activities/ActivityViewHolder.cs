/*
 * Binds one calendar activity row in a RecyclerView to an Activity item, showing its title, start
 * time and total duration. The three text views and the time frame layout are looked up once in
 * the constructor. The bindings are attached through DelayBind, so they are created when a data
 * context arrives rather than at construction.
 */
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Forms.Converters;
using WelsaLin.Domain.Calendar.ValueObject.Base;
using static Android.Graphics.Color;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Calendar.Activities
{
	public class ActivityViewHolder : MvxRecyclerViewHolder
    {
        public LinearLayout FrameTime { get; }

        public TextView Description { get; }

        public TextView BeginTime { get; }

        public TextView Duration { get; }
        /// <summary>
        /// Read only when the deferred binding is built, where it is inlined into the start-time
        /// format. It must therefore be assigned before the row gets its data; changing it
        /// afterwards does not alter the format, and a null value leaves empty parentheses.
        /// </summary>
        public string CalendarTimeZoneSetting { get; set; }

        public ActivityViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {            
            BeginTime = itemView.FindViewById<TextView>(Resource.Id.tv_starttime);
            Description = itemView.FindViewById<TextView>(Resource.Id.tv_description);
            Duration = itemView.FindViewById<TextView>(Resource.Id.tv_duration);
            FrameTime = itemView.FindViewById<LinearLayout>(Resource.Id.frame_hora);

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<ActivityViewHolder, Activity>();

                set.Bind(Description)
                    .For(v => v.Text)
                    .To(vm => vm.Title);

                set.Bind(BeginTime)
                    .For(v => v.Text)
                    .To(vm => vm.BeginActivity)
                    .WithConversion<DateTimeToStringFormatConverter>($"HH:mm ({CalendarTimeZoneSetting})");

                set.Bind(Duration)
                    .For(v => v.Text)
                    .To(vm => vm.TotalTime)
                    .WithConversion<TimespanToStringFormatConverter>("{00:%h} h {00:%m} min");
                set.Apply();
            });
        }
    }
}
