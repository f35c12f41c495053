/*
 * Renders one open route in a RecyclerView with its dates, rank, a time-remaining field and a
 * button for requesting the route. The constructor finds the views, wires the button click, fills
 * the static labels from localized resources and defers the binding set until a HopOnRouteView
 * arrives. The item's EndDate feeds both the formatted remaining-time text and the holder's
 * EndDate property, whose setter picks a text color and border drawable by threshold. A click
 * reads the item at the holder's current position from the adapter and runs the adapter's request
 * command with it.
 */
using System;
using Android.Graphics;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Hop;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.MVVM.ViewModels.HopOn.Views;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Hop
{
    public class HopViewHolder : MvxRecyclerViewHolder
    {
        private TimeSpan _endDate;
        private readonly HopAdapter _adapter;       
        /// <summary>
        /// Thresholds for the three bands used by GetColorText and GetBackgroundResource: one day
        /// and one hour.
        /// </summary>
        private readonly TimeSpan _day = new TimeSpan(1, 0, 0, 0);
        private readonly TimeSpan _hour = new TimeSpan(1, 0, 0);

        /// <summary>
        /// Binding target for the remaining time. Each assignment updates the text color and the
        /// frame border together, so both always reflect the same band.
        /// </summary>
        public TimeSpan EndDate
        {
            get => _endDate;
            set
            {
                _endDate = value;
                EndsInValue.SetTextColor(GetColorText(_endDate));
                EndsInFrame.SetBackgroundResource(GetBackgroundResource(_endDate));
            }
        }

        //Texts
        public TextView Title { get; private set; }
        public TextView SignHourText { get; private set; }
        public TextView EndRouteText { get; private set; }
        public TextView SignHourValue { get; private set; }
        public TextView EndRouteValue { get; private set; }
        public TextView PublishDateText { get; private set; }
        public TextView PublishDateValue { get; private set; }
        public TextView RankText { get; private set; }
        public TextView RankValue { get; private set; }
        public TextView EndsInText { get; private set; }
        public TextView EndsInValue { get; private set; }

        public ConstraintLayout EndsInFrame { get; private set; }
        public MaterialButton RequestPlace { get; private set; }

        public HopViewHolder(Android.Views.View itemView, IMvxAndroidBindingContext context, HopAdapter adapter) : base(itemView, context)
        {
            Title = itemView.FindViewById<TextView>(Resource.Id.title);
            SignHourText = itemView.FindViewById<TextView>(Resource.Id.sign_hour_hint);
            EndRouteText = itemView.FindViewById<TextView>(Resource.Id.end_route_hint);
            SignHourValue = itemView.FindViewById<TextView>(Resource.Id.sign_hour_value);
            EndRouteValue = itemView.FindViewById<TextView>(Resource.Id.end_route_value);
            PublishDateText = itemView.FindViewById<TextView>(Resource.Id.publish_date_hint);
            PublishDateValue = itemView.FindViewById<TextView>(Resource.Id.publish_date_value);
            RankText = itemView.FindViewById<TextView>(Resource.Id.rank_hint);
            RankValue = itemView.FindViewById<TextView>(Resource.Id.rank_value);
            EndsInText = itemView.FindViewById<TextView>(Resource.Id.ends_in_hint);
            EndsInValue = itemView.FindViewById<TextView>(Resource.Id.ends_in_value);
            EndsInFrame = itemView.FindViewById<ConstraintLayout>(Resource.Id.ends_in_frame);
            RequestPlace = itemView.FindViewById<MaterialButton>(Resource.Id.request_place);

            _adapter = adapter;
            // Removing the handler before adding it keeps a single subscription, so one tap runs
            // the request command once.
            RequestPlace.Click -= OnClickButton;
            RequestPlace.Click += OnClickButton;

            SignHourText.Text = AppResources.HopOn_Signature;
            EndRouteText.Text = AppResources.HopOn_End_Route;
            PublishDateText.Text = AppResources.HopOn_Publish_Date;
            RankText.Text = AppResources.Rank;
            EndsInText.Text = AppResources.HopOn_End;
            RequestPlace.Text = AppResources.HopOn_Request_Duty;

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<HopViewHolder, HopOnRouteView>();
                set.Bind(Title).To(x => x.RouteName);
                set.Bind(SignHourValue).To(x => x.StartRouteDate).WithConversion<DateTimeToStringFormatConverter>("dd/MM/yyyy | HH:mm UTC");
                set.Bind(EndRouteValue).To(x => x.EndRouteDate).WithConversion<DateTimeToStringFormatConverter>("dd/MM/yyyy | HH:mm UTC");
                set.Bind(RankValue).To(x => x.Rank);
                set.Bind(PublishDateValue).To(x => x.PublishedOn).WithConversion<DateTimeToStringFormatConverter>("dd/MM/yyyy | HH:mm UTC");
                // The format is assembled from localized unit abbreviations into one days, hours,
                // minutes and seconds string. It is built when the binding set is created, so it
                // uses the resource values current at that moment.
                set.Bind(EndsInValue).To(x => x.EndDate).WithConversion<Forms.Converters.TimespanToStringFormatConverter>("{0:%d} " + AppResources.Days_Abbreviated + ", {0:%h} " + AppResources.Hours_Abbreviated + ", {0:%m} " + AppResources.Minutes_Abbreviated + ", {0:%s} " + AppResources.Seconds_Abbreviated);
                set.Bind(this).For(v => v.EndDate).To(x => x.EndDate);
                set.Apply();
            });
        }

        public override void OnViewRecycled()
        {
            base.OnViewRecycled();
        }

        private void OnClickButton(object sender, EventArgs e)
        {
            // LayoutPosition is read at click time, so the item taken from ItemsSource is the one
            // this row currently shows, even after recycling. If that element is not a
            // HopOnRouteView, the cast yields null and null is passed to the command.
            var HopOnView = _adapter.ItemsSource.ElementAt(LayoutPosition) as HopOnRouteView;
            _adapter.RequestRouteCommand.Execute(HopOnView);
        }

        /// <summary>
        /// Bands the remaining time inclusively from the top. 1 day 2 hours meets _day and takes
        /// the first color. Exactly 1 hour fails the day test but meets the hour test and takes the
        /// second. 59 minutes, or any negative span, takes the third.
        /// </summary>
        private Android.Graphics.Color GetColorText(TimeSpan value)
        {
            if (value >= _day)
                return Android.Graphics.Color.Rgb(9, 113, 106);
            else if (value >= _hour)
                return Android.Graphics.Color.Rgb(250, 96, 0);
            else
                return Android.Graphics.Color.Rgb(244, 58, 56);
        }

        /// <summary>
        /// Uses the same bands as GetColorText so the border matches the text color: 30 hours gives
        /// green_ends_in_border, 3 hours orange_ends_in_border and 10 minutes red_ends_in_border.
        /// </summary>
        private int GetBackgroundResource(TimeSpan value)
        {
            if (value >= _day)
                return Resource.Drawable.green_ends_in_border;
            else if (value >= _hour)
                return Resource.Drawable.orange_ends_in_border;
            else
                return Resource.Drawable.red_ends_in_border;
        }
    }
}
