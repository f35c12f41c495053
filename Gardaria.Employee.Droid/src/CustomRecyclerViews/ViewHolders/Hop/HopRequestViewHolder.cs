/*
 * Renders one route request row in a RecyclerView, showing the route name, start and end dates,
 * publish date, rank, and a status tag next to a colored circle. The constructor looks up the
 * views and fills the hint labels from localized resources. DelayBind then defers the binding set
 * until the row receives a HopOnRouteView. The item's Status is bound twice: once to the tag text
 * through a converter, and once to the holder's own Status property, whose setter recolors the
 * circle.
 */
using Android.Graphics.Drawables;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Hop;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.Forms.Converters;
using Gardaria.Employee.Notify.MVVM.Models.Enums;
using Gardaria.Employee.Notify.MVVM.ViewModels.HopOn.Views;
using Gardaria.Employee.Notify.Resources;
using ColorClass=Android.Graphics.Color;
using View =Android.Views.View;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Hop
{
    public class HopRequestViewHolder : MvxRecyclerViewHolder
    {
        private HopOnStatus _status;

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
        public TextView StatusText { get; private set; }
        public View CircleView { get; private set; }

        /// <summary>
        /// Binding target for the item's status. Every assignment, including the first one from the
        /// binding, repaints CircleView, so recycled rows show the color of their current item.
        /// </summary>
        public HopOnStatus Status
        {
            get => _status;
            set
            {
                _status = value;
                SetCircleColor(_status);
            }
        }

        public HopRequestViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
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
            StatusText = itemView.FindViewById<TextView>(Resource.Id.tag_state);
            CircleView = itemView.FindViewById<View>(Resource.Id.circle);

            // Hint labels are static text set once per holder rather than through binding, since
            // they do not depend on the item.
            SignHourText.Text = AppResources.HopOn_Signature;
            EndRouteText.Text = AppResources.HopOn_End_Route;
            PublishDateText.Text = AppResources.HopOn_Publish_Date;
            RankText.Text = AppResources.Rank;

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<HopRequestViewHolder, HopOnRouteView>();
                set.Bind(Title).To(x => x.RouteName);
                set.Bind(SignHourValue).To(x => x.StartRouteDate).WithConversion<DateTimeToStringFormatConverter>("dd/MM/yyyy | HH:mm UTC");
                set.Bind(EndRouteValue).To(x => x.EndRouteDate).WithConversion<DateTimeToStringFormatConverter>("dd/MM/yyyy | HH:mm UTC");
                set.Bind(RankValue).To(x => x.Rank);
                set.Bind(PublishDateValue).To(x => x.PublishedOn).WithConversion<DateTimeToStringFormatConverter>("dd/MM/yyyy | HH:mm UTC");
                set.Bind(StatusText).To(x => x.Status).WithConversion<HopStateToStringResourceConverter>();
                set.Bind(this).For(v => v.Status).To(x => x.Status);
                set.Apply();
            });
        }

        /// <summary>
        /// Maps Closed and Approved to their own fixed RGB colors and every other status to a
        /// third, so any other enum value falls into the default color. Mutate gives this view its
        /// own drawable state; drawables inflated from the same resource share that state, so
        /// recoloring one would recolor every row. If the background is missing or is not a
        /// GradientDrawable, the call does nothing.
        /// </summary>
        private void SetCircleColor(HopOnStatus status)
        {
            ColorClass color;

            if (status == HopOnStatus.Closed)
                color = ColorClass.Rgb(246, 66, 64);
            else if (status == HopOnStatus.Approved)
                color = ColorClass.Rgb(13, 163, 152);
            else
                color = ColorClass.Rgb(255, 204, 0);

            (CircleView.Background?.Mutate() as GradientDrawable)?.SetColor((int)color);
        }
    }
}
