/*
 * Draws competence-name section headers with one TextView made in code. The base decoration
 * creates the view once through InflateHeaderView and then sets its text through BindHeader before
 * each header is drawn.
 */
using Android.Content.Res;
using Android.Views;
using Android.Widget;
using FFImageLoading.Extensions;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Procedures.CabinCrewImprovementCheck
{
    public class CabinCrewImprovementCheckCompetencesKeySectionItemDecorator : RecyclerSectionItemDecoration<string>
    {
        private TextView _competenceName;

        public CabinCrewImprovementCheckCompetencesKeySectionItemDecorator(ISectionCallback<string> sectionCallback) : base(sectionCallback)
        {
        }

        public sealed override View InflateHeaderView(ViewGroup parent)
        {
            _competenceName = new TextView(parent.Context) { LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent) };
            // The 8 dp top and bottom padding is converted to pixels for the screen density, so
            // the header height is the text height plus 16 dp.
            _competenceName.SetPadding(0, 8.DpToPixels(), 0, 8.DpToPixels());
            _competenceName.SetTextAppearance(Resource.Style.ContentText);
            return _competenceName;
        }

        public override void BindHeader(string itemHeader, View view)
        {
            // The stored field and the passed view are one object, because the base only ever
            // passes what InflateHeaderView returned.
            _competenceName.Text = itemHeader;
        }
    }
}
