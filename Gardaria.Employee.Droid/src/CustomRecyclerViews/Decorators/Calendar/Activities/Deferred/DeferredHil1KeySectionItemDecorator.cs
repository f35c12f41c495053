/*
 * Draws string section headers into a second flight header layout. The base decoration inflates
 * the layout once and calls BindHeader before each draw.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Calendar.Activities.Deferred
{
    public class DeferredHil1KeySectionItemDecorator : RecyclerSectionItemDecoration<string>
    {
        private TextView _flight;

        public DeferredHil1KeySectionItemDecorator(ISectionCallback<string> sectionCallback) : base(sectionCallback)
        {
        }

        public override void BindHeader(string itemHeader, View view)
        {
            // The layout from InflateHeaderView must contain this id, because the text below is
            // set with no null check.
            _flight = view.FindViewById<TextView>(Resource.Id.activity_flight);
            _flight.Text = itemHeader;
        }

        public sealed override View InflateHeaderView(ViewGroup parent)
        {
            return LayoutInflater.From(parent.Context)?.Inflate(Resource.Layout.reassign_hil_1_group_card_header, parent, false);
        }
    }
}
