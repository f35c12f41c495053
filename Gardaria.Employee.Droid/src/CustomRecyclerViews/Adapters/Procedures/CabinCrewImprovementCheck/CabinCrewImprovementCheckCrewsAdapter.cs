using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Procedures.CabinCrewImprovementCheck;
using Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinCrewImprovementCheck
{
    /// <summary>
    ///     The Cabin Crew Improvement Check crews adapter: the crew members of a flight, each one
    ///     selectable for the evaluation.
    /// </summary>
    public class CabinCrewImprovementCheckCrewsAdapter : MvxRecyclerAdapter
    {
        #region Properties

        /// <summary>
        ///     Gets/Sets the command run with the crew member whose row is tapped.
        /// </summary>
        public IMvxCommand<CabinCrewImprovementCheckCrewModel> SelectedCrewCommand { get; set; }

        #endregion

        #region Methods

        /// <inheritdoc />
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);
            var view = InflateViewForHolder(parent, Resource.Layout.item_cabin_crew_improvement_check_crew, itemBindingContext);

            return new CabinCrewImprovementCheckCrewViewHolder(view, itemBindingContext);
        }

        /// <inheritdoc />
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            // The row outline shows the crew member's selection from the first bind on, not only
            // after a tap.
            if (holder is CabinCrewImprovementCheckCrewViewHolder viewHolder && GetItem(position) is CabinCrewImprovementCheckCrewModel model)
            {
                viewHolder.ApplyStyles(model);
            }
        }

        #endregion
    }
}
