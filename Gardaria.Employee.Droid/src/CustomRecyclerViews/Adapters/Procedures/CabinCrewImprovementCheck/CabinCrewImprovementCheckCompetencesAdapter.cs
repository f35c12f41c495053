/*
 * Shows the competence questions of a cabin crew improvement check under sticky string headers.
 * Section lookup and header drawing go to the base adapter through the constructor's callback and
 * decoration. Every question row is inflated from item_questions_topic into a
 * CabinCrewImprovementCheckCompetenceViewHolder whose data context is the question. Headers are
 * bound by the base class and then forced visible at full width.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

using MvvmCross.Binding;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Procedures.CabinCrewImprovementCheck;
using Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels;
using AndroidX.RecyclerView.Widget;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinCrewImprovementCheck
{
    /// <summary>
    ///     The Cabin Crew Improvement Check competences adapter.
    /// </summary>
    public class CabinCrewImprovementCheckCompetencesAdapter : StickyHeaderRecyclerAdapter<string, QuestionModel>
    {
        #region Constructors

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="sectionCallback">The current section callback.</param>
        /// <param name="headerDecoration">The header decorator.</param>
        public CabinCrewImprovementCheckCompetencesAdapter(SectionCallback<string> sectionCallback, RecyclerSectionItemDecoration<string> headerDecoration) : base(sectionCallback, headerDecoration)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets/Sets the on selected question command.
        /// </summary>
        public IMvxCommand<QuestionModel>? OnSelectedQuestion { get; set; }

        #endregion

        #region Methods

        /// <inheritdoc />
        public override void BindHeader(RecyclerView.ViewHolder holder, string headerItem)
        {
            // Base binding runs first. Afterwards the header is made visible with parent width and
            // content height, replacing any visibility or size it had before, so a reused header
            // always appears full-width.
            base.BindHeader(holder, headerItem);
            holder.ItemView.Visibility = ViewStates.Visible;
            holder.ItemView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        }

        /// <inheritdoc />
        public override void BindItem(RecyclerView.ViewHolder holder, QuestionModel item, int position)
        {
            // The item is read again from the position rather than taken from the item parameter.
            // A non-question item, or a holder of another type, returns without binding.
            object rawItem = GetItem(position);

            if (!(rawItem is QuestionModel)) return;

            if (!(holder is CabinCrewImprovementCheckCompetenceViewHolder)) return;

            var viewHolder = (CabinCrewImprovementCheckCompetenceViewHolder)holder;

            viewHolder.DataContext = (QuestionModel)rawItem;
        }

        /// <inheritdoc />
        public override RecyclerView.ViewHolder OnCreateItemViewHolder(LayoutInflater inflater, ViewGroup parent, int viewType)
        {
            // The inflater and viewType arguments are unused, so every item row gets the same
            // layout and its own binding context. Null is passed as the inflater holder when the
            // adapter has no BindingContext.
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);
            var view = InflateViewForHolder(parent, Resource.Layout.item_questions_topic, itemBindingContext);

            return new CabinCrewImprovementCheckCompetenceViewHolder(view, itemBindingContext);
        }

        #endregion
    }
}
