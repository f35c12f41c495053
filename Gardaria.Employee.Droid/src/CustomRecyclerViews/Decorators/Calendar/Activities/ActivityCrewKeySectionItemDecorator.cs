/*
 * Draws crew-role section headers by writing each section's string header into the role text of
 * one header layout. The base decoration inflates that layout once and rebinds it before each
 * draw.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Calendar.Activities
{
    public class ActivityCrewKeySectionItemDecorator : RecyclerSectionItemDecoration<string>
    {
        private TextView _crewRole;

        public ActivityCrewKeySectionItemDecorator(ISectionCallback<string> sectionCallback) : base(sectionCallback)
        {
        }

        public override void BindHeader(string itemHeader, View view)
        {
            // The lookup repeats on every bind but always lands on the same child, since the base
            // reuses its single header view.
            _crewRole = view.FindViewById<TextView>(Resource.Id.group_crew_card_header_role_desc);
            _crewRole.Text = itemHeader;
        }

        public sealed override View InflateHeaderView(ViewGroup parent)
        {
            return LayoutInflater.From(parent.Context)?.Inflate(Resource.Layout.activity_crew_group_card_header, parent, false);
        }
    }
}
