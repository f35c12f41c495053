/*
 * A sticky-header adapter for question rows. The section callback and the header decoration go to
 * the base class. Each question row is inflated from the competence layout and gets its
 * QuestionModel as data context. Header binding is extended so that a header row always ends up
 * shown at full size.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Procedures.CabinAnnualRouteCheck;
using Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinAnnualRouteCheck
{
    /// <summary>
    /// Competence questions of a crew member's evaluation, grouped under their section titles;
    /// tapping a question runs OnSelectedQuestion with it.
    /// </summary>
    public class CabinAnnualRouteCheckCrewCompetencesAdapter : StickyHeaderRecyclerAdapter<string, QuestionModel>
    {
        public CabinAnnualRouteCheckCrewCompetencesAdapter(SectionCallback<string> sectionCallback, RecyclerSectionItemDecoration<string> headerDecoration)
            : base(sectionCallback, headerDecoration)
        {
        }

        public IMvxCommand<QuestionModel> OnSelectedQuestion { get; set; }

        /// <summary>
        /// The base binding runs first. The visibility and size set afterwards therefore override
        /// anything it changed.
        /// </summary>
        public override void BindHeader(RecyclerView.ViewHolder holder, string headerItem)
        {
            base.BindHeader(holder, headerItem);
            // A recycled header row gets its full size and visibility back on every bind.
            holder.ItemView.Visibility = ViewStates.Visible;
            holder.ItemView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        }

        /// <summary>
        /// Only competence holders are bound. Holders of any other type are skipped.
        /// </summary>
        public override void BindItem(RecyclerView.ViewHolder holder, QuestionModel item, int position)
        {
            if (!(holder is CabinAnnualRouteCheckCompetenceViewHolder viewHolder))
                return;

            viewHolder.DataContext = item;
        }

        public override RecyclerView.ViewHolder OnCreateItemViewHolder(LayoutInflater inflater, ViewGroup parent, int viewType)
        {
            // Each row gets its own binding context, using the adapter's inflater holder when the
            // adapter has a binding context.
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);
            var view = InflateViewForHolder(parent, Resource.Layout.item_cabin_annual_route_check_competence, itemBindingContext);

            return new CabinAnnualRouteCheckCompetenceViewHolder(view, itemBindingContext);
        }
    }
}
