using Android.Widget;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Calendar.Activities
{
    /// <summary>
    /// A flight card of a duty, technical or cabin crew: the flights adapter binds either through
    /// this.
    /// </summary>
    public interface IFlightViewHolder
    {
        /// <summary>
        /// The flight the card shows; its bindings read it.
        /// </summary>
        object DataContext { get; set; }

        /// <summary>
        /// The card's title line, e.g. "#01 - entity".
        /// </summary>
        TextView FlightSummarySection { get; set; }

        /// <summary>
        /// The aircraft registration, highlighted when the aircraft changed.
        /// </summary>
        TextView RegistrationValue { get; set; }
    }
}
