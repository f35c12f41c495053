/*
 * Lists the crew members of a flight activity, inflating each row from the item_crew_simulator
 * layout into a FlightCrewViewHolder. Binding skips holders or items of the wrong type. Otherwise
 * it binds the row to its AbsentCrewModel and colors the check-in label by whether that crew
 * member has checked in.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Calendar.Activities;
using Gardaria.Employee.Notify.MVVM.Models.Calendar.FlightActivity;

using AndroidX.RecyclerView.Widget;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities
{
    /// <summary>
    ///     The flight activity crews adapter.
    /// </summary>
    public class FlightActivityCrewsAdapter : MvxRecyclerAdapter
    {
        #region Constants

        /// <summary>
        ///     The check-in text color.
        /// </summary>
        private const string CheckInTextColor = "#2E7E45";

        /// <summary>
        ///     The non check-in text color.
        /// </summary>
        private const string NotCheckInTextColor = "#C64848";

        #endregion

        #region Properties

        /// <summary>
        ///     Gets/Sets the crew selected command.
        /// </summary>
        public IMvxCommand<AbsentCrewModel>? CrewSelectedCommand { get; set; }

        #endregion

        #region Methods

        /// <inheritdoc />
        public sealed override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // If the adapter has no BindingContext, the null-conditional passes null as the
            // inflater holder rather than throwing.
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);
            var view = InflateViewForHolder(parent, Resource.Layout.item_crew_simulator, itemBindingContext);

            return new FlightCrewViewHolder(view, itemBindingContext);
        }

        /// <inheritdoc />
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Rows of another holder type, and positions whose item is not an AbsentCrewModel,
            // return without binding and keep their previous content.
            if (!(holder is FlightCrewViewHolder)) return;

            var viewHolder = (FlightCrewViewHolder)holder;

            object rawItem = GetItem(position);

            if (!(rawItem is AbsentCrewModel)) return;

            var crewModel = (AbsentCrewModel)rawItem;

            ApplyStyles(viewHolder, crewModel);
        }

        /// <summary>
        ///     Apply the style to the view holder.
        /// </summary>
        /// <param name="viewHolder">The view holder.</param>
        /// <param name="model">The model.</param>
        private static void ApplyStyles(FlightCrewViewHolder viewHolder, AbsentCrewModel model)
        {
            viewHolder.DataContext = model;
            // Both branches set a color, so a recycled row never keeps the previous crew member's
            // color. The hex constants are parsed again on every bind.
            viewHolder.CheckInLiteral.SetTextColor(model.CheckIn ? Color.ParseColor(CheckInTextColor) : Color.ParseColor(NotCheckInTextColor));
        }

        #endregion
    }
}
