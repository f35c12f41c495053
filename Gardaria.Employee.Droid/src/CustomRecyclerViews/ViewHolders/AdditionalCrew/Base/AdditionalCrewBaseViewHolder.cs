/*
 * Base row holder for the additional-crew list. It finds the status, flight date, flight number
 * and leg code, seat and airport labels, plus a circle view, by resource id. It keeps the adapter
 * so subclasses can read its items, run its command or toggle its expanded flags. Bindings use the
 * binding context that is current in the MvvmCross binding-context stack when the holder is
 * created.
 */
namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.AdditionalCrew.Base
{
    using Android.Views;
    using Android.Widget;
    using MvvmCross;
    using MvvmCross.Binding.BindingContext;
    using MvvmCross.DroidX.RecyclerView;
    using MvvmCross.Platforms.Android.Binding.BindingContext;
    using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.AdditionalCrew;

    public class AdditionalCrewBaseViewHolder : MvxRecyclerViewHolder
    {
        #region Properties

        /// <summary>
        /// Shared with subclasses, which read items by LayoutPosition and then run the adapter's
        /// command or toggle its expanded flags.
        /// </summary>
        protected readonly AdditionalCrewAdapter Adapter;

        public readonly TextView AirportHeader;
        public readonly TextView AirportText;
        public readonly View Circle;
        public readonly TextView FlightDateHeader;
        public readonly TextView FlightDateText;
        public readonly TextView FlightNumberLegCodeHeader;
        public readonly TextView FlightNumberLegCodeText;
        public readonly TextView SeatHeader;
        public readonly TextView SeatText;
        public readonly TextView StatusHeader;
        public readonly TextView StatusText;

        #endregion

        /// <summary>
        /// Protected, so only subclasses create it. The binding context is resolved from the IoC
        /// container once, at construction, so a holder keeps whichever context was current at that
        /// moment.
        /// </summary>
        protected AdditionalCrewBaseViewHolder(View itemView, AdditionalCrewAdapter adapter) : base(itemView,
            Mvx.IoCProvider.Resolve<IMvxBindingContextStack<IMvxAndroidBindingContext>>().Current)
        {
            Adapter = adapter;
            // FindViewById returns null when the row's layout has no view with that id, so any of
            // these fields is null for a layout lacking the matching element.
            StatusHeader = itemView.FindViewById<TextView>(Resource.Id.StatusHeader);
            StatusText = itemView.FindViewById<TextView>(Resource.Id.StatusText);
            FlightDateHeader = itemView.FindViewById<TextView>(Resource.Id.FlightDateHeader);
            FlightDateText = itemView.FindViewById<TextView>(Resource.Id.FlightDateText);
            FlightNumberLegCodeHeader = itemView.FindViewById<TextView>(Resource.Id.FlightNumberLegCodeHeader);
            FlightNumberLegCodeText = itemView.FindViewById<TextView>(Resource.Id.FlightNumberLegCodeText);
            SeatHeader = itemView.FindViewById<TextView>(Resource.Id.SeatHeader);
            SeatText = itemView.FindViewById<TextView>(Resource.Id.SeatText);
            AirportHeader = itemView.FindViewById<TextView>(Resource.Id.AirportHeader);
            AirportText = itemView.FindViewById<TextView>(Resource.Id.AirportText);
            Circle = itemView.FindViewById<View>(Resource.Id.Circle);
        }
    }
}
