using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Procedures.CabinCrewImprovementCheck;
using WelsaLin.Domain.Flights.ValueObject.Base;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinCrewImprovementCheck
{
    /// <summary>
    ///     The Cabin Crew Improvement Check suggested flights adapter.
    /// </summary>
    public class CabinCrewImprovementCheckAdapter : MvxRecyclerAdapter
    {
        #region Properties

        /// <summary>
        ///     Gets/Sets the command run with the flight whose row is tapped.
        /// </summary>
        public IMvxCommand<FlightExtended> SelectedFlightCommand { get; set; }

        #endregion

        #region Methods

        /// <inheritdoc />
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Every row gets its own binding context, so the rows do not share bindings.
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);
            var view = InflateViewForHolder(parent, Resource.Layout.item_cabin_crew_improvement_check_flight, itemBindingContext);

            return new CabinCrewImprovementCheckViewHolder(view, itemBindingContext);
        }

        #endregion
    }
}
