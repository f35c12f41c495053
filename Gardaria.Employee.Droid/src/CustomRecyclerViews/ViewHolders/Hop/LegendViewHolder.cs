/*
 * Shows an item's legend text in a list row. The constructor looks up the description text view
 * and the frame layout once, then binds only the description to the Legend of the
 * ElearningActivity set as the row's data context; FrameLegend is exposed but not bound here.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Activities;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Hop
{
    public class LegendViewHolder : MvxRecyclerViewHolder
    {
        public TextView LegendDescriptionValueTextView { get; }
        
        public LinearLayout FrameLegend { get; }

        public LegendViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
            LegendDescriptionValueTextView = itemView.FindViewById<TextView>(Resource.Id.legend_description);

            FrameLegend = itemView.FindViewById<LinearLayout>(Resource.Id.frame_legend);

            // DelayBind holds the binding until a data context is assigned, so the set is built
            // against the item the adapter gives this row.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<LegendViewHolder, ElearningActivity>();

                set.Bind(LegendDescriptionValueTextView).To(x => x.Legend);

                set.Apply();
            });
        }
    }
}
