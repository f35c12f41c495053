/*
 * Feeds a calendar RecyclerView with two kinds of rows: items whose exact type is CalendarActivity
 * get the activity layout and holder, and everything else gets the flight layout and holder.
 * Binding sets each holder's DataContext to its item and wires the holder's click to
 * OnItemSelected, which reports the bound item. The cancellation command is only stored here, and
 * flight holders read it back through their adapter.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using Gardaria.Employee.Droid.Controls.Calendar.ViewHolders;
using Gardaria.Employee.Notify.MVVM.Models.Calendar;

namespace Gardaria.Employee.Droid.Controls.Calendar.Adapters
{
    public class ActivityAdapter : MvxRecyclerAdapter
    {
        /// <summary>
        /// View-type codes returned by GetItemViewType and matched in OnCreateViewHolder; any code
        /// other than ActivityItem produces a flight holder.
        /// </summary>
        private const int ActivityItem = 1;
        private const int FlightItem = 2;

        public event EventHandler<SelectedEventArgs> OnItemSelected;

        public MvvmCross.Commands.IMvxCommand<CalendarFlight> PositionalFlightCancellationRequestCommand { get; set; }

        public sealed override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);

            if (viewType == ActivityItem)
            {
                var itemActivityView = InflateViewForHolder(parent, Resource.Layout.item_calendar_activity, bindingContext);
                return new CalendarActivityViewHolder(itemActivityView, bindingContext);
            }

            var itemFlightView = InflateViewForHolder(parent, Resource.Layout.item_calendar_flight, bindingContext);
            return new CalendarFlightViewHolder(itemFlightView, bindingContext);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is MvxRecyclerViewHolder self))
            {
                return;
            }

            self.DataContext = GetItem(position);

            // Holders are recycled and rebound, so the handler is removed before it is added,
            // which keeps exactly one subscription per holder.
            self.Click -= OnItemClicked;
            self.Click += OnItemClicked;
        }

        private void OnItemClicked(object sender, EventArgs e)
        {
            OnItemSelected?.Invoke(sender, new SelectedEventArgs { SelectedItem = (sender as MvxRecyclerViewHolder)?.DataContext });
        }

        public override int GetItemViewType(int position)
        {
            var item = GetItem(position);
            // The type comparison is exact, so a subclass of CalendarActivity or a null item maps
            // to FlightItem.
            return item?.GetType() == typeof(CalendarActivity) ? ActivityItem : FlightItem;
        }
    }

    public class SelectedEventArgs : EventArgs
    {
        public object SelectedItem { get; set; }
    }
}
