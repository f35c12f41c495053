/*
 * Draws competence-name section headers with a plain TextView built in code rather than inflated
 * from a layout. The base decoration creates the view once and rebinds it before each draw.
 */
using Android.Views;
using Android.Widget;
using FFImageLoading.Extensions;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Procedures.CabinAnnualRouteCheck
{
    public class CabinAnnualRouteCheckCompetencesKeySectionItemDecorator : RecyclerSectionItemDecoration<string>
    {
        private TextView _competenceName;

        public CabinAnnualRouteCheckCompetencesKeySectionItemDecorator(ISectionCallback<string> sectionCallback) : base(sectionCallback)
        {
        }
        public sealed override View InflateHeaderView(ViewGroup parent)
        {
            // The layout parameters are set here because the base's measuring step reads them.
            // Match-parent width spans the list and wrap-content height fits the text.
            _competenceName = new TextView(parent.Context) { LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent) };
            _competenceName.SetPadding(0, 8.DpToPixels(), 0, 8.DpToPixels());
            _competenceName.SetTextAppearance(Resource.Style.ContentText);
            return _competenceName;
        }

        public override void BindHeader(string itemHeader, View view)
        {
            // Writes to the stored field, which is the same object the base passes in as view.
            _competenceName.Text = itemHeader;
        }
    }
}
