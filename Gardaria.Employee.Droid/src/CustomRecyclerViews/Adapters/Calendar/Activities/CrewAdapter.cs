using AndroidX.RecyclerView.Widget;

using Android.Views;
using MvvmCross.Binding;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Calendar.Activities;
using Gardaria.Employee.Notify.MVVM.Models.Scheduler.Base;
using Gardaria.Employee.Notify.MVVM.Models.Scheduler.GroundActivity;
using Gardaria.Employee.Notify.MVVM.Models.Scheduler.SimActivity;
using AndroidX.ConstraintLayout.Widget;
using FFImageLoading.Extensions;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities
{
    /// <summary>
    ///     The crew adapter.
    /// </summary>
    public class CrewAdapter : StickyHeaderRecyclerAdapter<string, CrewViewModel>
    {
        #region Constants

        /// <summary>
        ///     The simulator crew view holder key.
        /// </summary>
        private const int SimulatorCrewKey = 1;

        /// <summary>
        ///     The ground crew view holder key.
        /// </summary>
        private const int GroundCrewKey = 2;

        #endregion

        #region Constructors

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="sectionCallback">The current section callback.</param>
        /// <param name="headerDecoration">The header decorator.</param>
        public CrewAdapter(SectionCallback<string> sectionCallback, RecyclerSectionItemDecoration<string> headerDecoration) : base(sectionCallback, headerDecoration)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets/Sets if the user is an instructor.
        /// </summary>
        public bool IsInstructor { get; set; }

        #endregion

        #region Methods

        /// <inheritdoc />
        public override void BindItem(RecyclerView.ViewHolder holder, CrewViewModel item, int position)
        {
            // The item is read by position and cast per holder type; a cast that fails gives null
            // to the style methods.
            object rawItem = GetItem(position);

            switch (holder)
            {
                case SimulatorCrewViewHolder viewHolder:
                    var simulatorCrew = rawItem as CrewSimViewModel;
                    ApplySimulatorStyles(viewHolder, simulatorCrew);
                    break;

                case GroundCrewViewHolder viewHolder:
                    var groundCrew = rawItem as CrewViewModel;
                    ApplyGroundStyles(viewHolder, groundCrew);
                    break;
            }
        }

        /// <inheritdoc />
        public override RecyclerView.ViewHolder OnCreateItemViewHolder(Android.Views.LayoutInflater inflater, ViewGroup parent, int viewType)
        {
            View view = null;
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);

            switch (viewType)
            {
                case SimulatorCrewKey:
                    view = InflateViewForHolder(parent, Resource.Layout.item_crew_simulator, itemBindingContext);

                    return new SimulatorCrewViewHolder(view, itemBindingContext);

                case GroundCrewKey:
                    view = InflateViewForHolder(parent, Resource.Layout.item_crew_ground, itemBindingContext);

                    return new GroundCrewViewHolder(view, itemBindingContext);

                default:
                    // This branch is not reached for types from GetViewTypeForItem; here the view
                    // is still null.
                    return new MvxRecyclerViewHolder(view, itemBindingContext);
            }
        }

        /// <inheritdoc />
        public override int GetViewTypeForItem(int position)
        {
            var rawItem = GetItem(position);

            switch (rawItem)
            {
                case CrewSimViewModel _:
                    return SimulatorCrewKey;

                case CrewGroundActivityViewModel _:
                    return GroundCrewKey;

                default:
                    // Items that are neither sim nor ground crew fall back to the simulator layout
                    // and are bound as CrewSimViewModel.
                    return SimulatorCrewKey;
            }
        }

        /// <summary>
        ///     Assigns the values to the styles of the view holder.
        /// </summary>
        /// <param name="viewHolder">The view holder.</param>
        /// <param name="crewGroundDetail">The ground crew instance.</param>
        private void ApplyGroundStyles(GroundCrewViewHolder viewHolder, CrewViewModel crewGroundDetail)
        {
            viewHolder.DataContext = crewGroundDetail;

            // The chip is hidden when there is no category and shown otherwise, so a recycled
            // holder matches the next item.
            viewHolder.CrewCategoryChip.Visibility = string.IsNullOrEmpty(crewGroundDetail.Category) ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        ///     Assigns the values to the styles of the view holder.
        /// </summary>
        /// <param name="viewHolder">The view holder.</param>
        /// <param name="crewSimulatorDetail">The crew simulator instance.</param>
        private void ApplySimulatorStyles(SimulatorCrewViewHolder viewHolder, CrewSimViewModel crewSimulatorDetail)
        {
            viewHolder.DataContext = crewSimulatorDetail;

            // Invisible keeps the chip's space so the sim layout does not shift; as with ground
            // rows, it is made visible again when the item has a category.
            viewHolder.CrewCategoryChip.Visibility = string.IsNullOrEmpty(crewSimulatorDetail.Category) ? ViewStates.Invisible : ViewStates.Visible;

            // The margin is changed on the existing params, then assigned back below so the view
            // lays out again.
            var constraintlayout = (ConstraintLayout.LayoutParams)viewHolder.CrewComponentLiteral.LayoutParameters;

            if (IsInstructor)
            {
                viewHolder.CrewLicence.Visibility = ViewStates.Visible;
                viewHolder.CrewLicenceLiteral.Visibility = ViewStates.Visible;

                // Instructors see the licence rows, so the component label sits closer: 2 dp,
                // against 8 dp when hidden.
                constraintlayout.SetMargins(0, 2.DpToPixels(), 0, 0);
            }
            else
            {
                viewHolder.CrewLicence.Visibility = ViewStates.Gone;
                viewHolder.CrewLicenceLiteral.Visibility = ViewStates.Gone;

                constraintlayout.SetMargins(0, 8.DpToPixels(), 0, 0);
            }

            viewHolder.CrewComponentLiteral.LayoutParameters = constraintlayout;
        }

        #endregion
    }
}
