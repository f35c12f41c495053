/*
 * Binds additional crew requests into a sticky-header list in which each row is either an active
 * request or an older one. GetViewTypeForItem picks the row kind from the element's RequestActive
 * flag. OnCreateItemViewHolder uses that kind to choose the layout and holder class, and BindItem
 * fills the shared fields and then the fields of that kind. Older rows can be expanded or
 * collapsed. Their state lives in ExpandedElements, keyed by position in ItemsSource, and is reset
 * to collapsed whenever OriginalSource is replaced.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Graphics.Drawables;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Binding.Extensions;
using MvvmCross.Commands;
using MvvmCross.Converters;
using MvvmCross.Exceptions;
using MvvmCross.ViewModels;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.AdditionalCrew;
using Gardaria.Employee.Droid.Converters;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.AdditionalCrew.Base;
using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew;
using Gardaria.Employee.Notify.Forms.Converters;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.AdditionalCrew
{
    public class AdditionalCrewAdapter : StickyHeaderRecyclerAdapter<string, Notify.Entities.DataModel.AdditionalCrew.AdditionalCrew>
    {
        /// <summary>
        /// View type values that also index _cells, so PendingRequestView must stay 0 and
        /// OldRequest 1 as long as _cells keeps its order.
        /// </summary>
        private const int PendingRequestView = 0;
        private const int OldRequest = 1;

        private readonly StringToColorConverter _additionalCrewStateToColorConverter;
        private readonly AdditionalCrewStateToStringResourceConverter _statusConverter;
        private readonly StringOrDefaultValueConverter _stringOrDefaultValueConverterConverter;

        /// <summary>
        /// Layouts by view type: index 0 is the active request cell and index 1 the old request
        /// cell.
        /// </summary>
        private readonly int[] _cells = { Resource.Layout.item_additionalcrew, Resource.Layout.item_additionalcrewold };

        /// <summary>
        /// Text shown in the info field of each active request row; it is read on every bind, so a
        /// change appears on rows bound after it.
        /// </summary>
        public string ConfigurationString { get; set; }

        public AdditionalCrewAdapter(SectionCallback<string> itemDecoration, RecyclerSectionItemDecoration<string> headerDecoration) : base(itemDecoration, headerDecoration)
        {
            this.ExpandedElements = new Dictionary<int, bool>();
            this._stringOrDefaultValueConverterConverter = new StringOrDefaultValueConverter();
            this._additionalCrewStateToColorConverter = new StringToColorConverter();
            this._statusConverter = new AdditionalCrewStateToStringResourceConverter();
        }

        public IMvxCommand Command { get; set; }

        /// <summary>
        /// Maps an ItemsSource position to whether that old-request row is expanded; BindItem reads
        /// it by position, so it needs a key for every old row it binds.
        /// </summary>
        public Dictionary<int, bool> ExpandedElements { get; private set; }

        public override MvxObservableCollection<ObservableGroupCollection<string, Notify.Entities.DataModel.AdditionalCrew.AdditionalCrew>> OriginalSource
        {
            get => base.OriginalSource;
            set
            {
                // The base setter runs first so that ItemsSource reflects the new groups before
                // the map is rebuilt from it.
                base.OriginalSource = value;

                var items = ItemsSource as List<object>;

                // Keys come from IndexOf, so each key is the entry's index in ItemsSource and
                // every value is false; a five-entry list gives keys 0 to 4, all collapsed, so
                // replacing the source collapses every row.
                this.ExpandedElements = items?.ToDictionary(item => items.IndexOf(item), itemValue => false);
            }
        }

        public override void BindItem(RecyclerView.ViewHolder holder, Notify.Entities.DataModel.AdditionalCrew.AdditionalCrew item, int position)
        {
            if (position == this.ItemsSource.Count())
            {
                holder.ItemView.FindViewById(Resource.Id.additionalcrew_chosen_airport_separator).Visibility =
                    ViewStates.Gone;
            }

            // position indexes the flat ItemsSource, and the cast relies on that position holding
            // a crew request.
            var element = (Notify.Entities.DataModel.AdditionalCrew.AdditionalCrew)this.ItemsSource.ElementAt(position);

            // Both holder kinds derive from the base holder, so the shared fields are filled here
            // before the kind-specific branch.
            var requestViewHolder = (AdditionalCrewBaseViewHolder)holder;

            requestViewHolder.StatusText.Text = this._statusConverter.Convert(element.Status.Code, typeof(string), null, System.Globalization.CultureInfo.CurrentCulture).ToString();
            requestViewHolder.StatusHeader.Text = AppResources.AdditionalCrewList_State;

            // The status color string is converted to an Android color before the circle is
            // tinted.
            var color = (Android.Graphics.Color)this._additionalCrewStateToColorConverter.Convert(element.Status.Color, typeof(Android.Graphics.Color), null, System.Globalization.CultureInfo.CurrentCulture);
            ((GradientDrawable)requestViewHolder.Circle.Background?.Mutate())?.SetColor(color);

            requestViewHolder.FlightNumberLegCodeText.Text = element.FlightNumberLegCode;
            requestViewHolder.FlightNumberLegCodeHeader.Text = AppResources.AdditionalCrewList_FlightNumber_LegCode;

            requestViewHolder.FlightDateText.Text = element.FlightDateTime.ToString("dd/MM/yyyy");
            requestViewHolder.FlightDateHeader.Text = AppResources.AdditionalCrewList_FlightDate;

            requestViewHolder.SeatHeader.Text = AppResources.AdditionalCrewList_Seat;
            // '-' is passed as the converter parameter for a request with no seat or no formatted
            // seat.
            requestViewHolder.SeatText.Text = this._stringOrDefaultValueConverterConverter.Convert(element.Seat?.FormatedSeat, typeof(string), "-", System.Globalization.CultureInfo.CurrentCulture).ToString();
            // Invisible rather than Gone keeps the seat columns' space so the row does not shift;
            // both branches set visibility because holders are recycled with the previous row's
            // state.
            if (element.SeatIsHidden)
            {
                requestViewHolder.SeatHeader.Visibility = ViewStates.Invisible;
                requestViewHolder.SeatText.Visibility = ViewStates.Invisible;
            }
            else
            {
                requestViewHolder.SeatHeader.Visibility = ViewStates.Visible;
                requestViewHolder.SeatText.Visibility = ViewStates.Visible;
            }

            requestViewHolder.AirportText.Text = element.DepartureAirportUpper;
            requestViewHolder.AirportHeader.Text = AppResources.AdditionalCrewList_DepartureAirport;


            if (element.RequestActive)
            {
                // This cast holds because GetViewTypeForItem derived the holder kind from the same
                // RequestActive flag.
                var activeViewHolder = (AdditionalCrewActiveViewHolder)holder;
                activeViewHolder.DeleteButton.Text = AppResources.AdditionalCrewList_Delete;
                activeViewHolder.InfoText.Text = this.ConfigurationString;
                // Only requests that can still be changed show the delete button; Invisible keeps
                // its space in the layout.
                if (element.CanChangeRequest)
                {
                    activeViewHolder.DeleteButton.Visibility = ViewStates.Visible;
                }
                else
                {
                    activeViewHolder.DeleteButton.Visibility = ViewStates.Invisible;
                }
            }
            else
            {
                var oldViewHolder = (AdditionalCrewOldViewHolder)holder;
                // ExpandedElements must contain this position, or the indexer throws
                // KeyNotFoundException.
                this.ExpandOrCollapseElements(this.ExpandedElements[position], oldViewHolder);
            }
        }

        /// <summary>
        /// Shows or hides an old row's flight, airport and seat fields with Gone, so a collapsed
        /// row shrinks, and turns the arrow to match; the flag named position is the expanded
        /// state.
        /// </summary>
        private void ExpandOrCollapseElements(bool position, AdditionalCrewOldViewHolder oldViewHolder)
        {
            var visibility = position ? ViewStates.Visible : ViewStates.Gone;

            oldViewHolder.FlightNumberLegCodeHeader.Visibility = visibility;
            oldViewHolder.FlightNumberLegCodeText.Visibility = visibility;
            oldViewHolder.AirportHeader.Visibility = visibility;
            oldViewHolder.AirportText.Visibility = visibility;
            oldViewHolder.SeatHeader.Visibility = visibility;
            oldViewHolder.SeatText.Visibility = visibility;

            // The rotation is absolute, -180 when expanded and 0 when collapsed, animated over 350
            // ms, so rebinding a row in the same state leaves the arrow where it is.
            var rotation = position ? -180 : 0;
            oldViewHolder.ArrowImage.Animate()?.Rotation(rotation)?.SetDuration(350)?.Start();
        }

        public override int GetViewTypeForItem(int position)
        {
            var element = (Notify.Entities.DataModel.AdditionalCrew.AdditionalCrew)this.ItemsSource.ElementAt(position);

            // Active requests get view type 0 and all others 1; these values feed
            // OnCreateItemViewHolder and, through the holder class, the casts in BindItem.
            return element.RequestActive ? PendingRequestView : OldRequest;
        }

        public override RecyclerView.ViewHolder OnCreateItemViewHolder(LayoutInflater inflater, ViewGroup parent, int viewType)
        {
            // viewType indexes _cells directly, so it must be 0 or 1.
            var cell = inflater.Inflate(this._cells[viewType], parent, false);

            return viewType == PendingRequestView ? new AdditionalCrewActiveViewHolder(cell, this) : new AdditionalCrewOldViewHolder(cell, this);
        }
    }
}
