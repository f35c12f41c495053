/*
 * Binds the management view of past additional crew requests as rows that can be expanded or
 * collapsed. BindItem lets the base fill the shared fields, adds the seat text and then applies
 * the row's expanded state from ExpandedElements. OriginalSource rebuilds that map with every
 * position collapsed whenever the source is replaced.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Binding.Extensions;
using MvvmCross.Commands;
using MvvmCross.Converters;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Exceptions;
using MvvmCross.ViewModels;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.AdditionalCrew.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.AdditionalCrew;
using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew;
using Gardaria.Employee.Notify.Forms.Converters;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Models.AdditionalCrew;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.AdditionalCrew
{
    public class AdditionalCrewManagementOldAdapter : AdditionalCrewManagementAdapter
    {
        public AdditionalCrewManagementOldAdapter(
            SectionCallback<KeyFlightAdditionalCrew> itemDecoration,
            RecyclerSectionItemDecoration<KeyFlightAdditionalCrew> headerDecoration) : base(itemDecoration,
            headerDecoration)
        {
            // Starts empty, so rows bound before OriginalSource is first set have no entry.
            this.ExpandedElements = new Dictionary<int, bool>();
        }

        public Dictionary<int, bool> ExpandedElements { get; private set; }

        public override MvxObservableCollection<ObservableGroupCollection<KeyFlightAdditionalCrew, Notify.Entities.DataModel.AdditionalCrew.AdditionalCrew>> OriginalSource
        {
            get => base.OriginalSource;
            set
            {
                // The base setter runs first so that ItemsSource holds the new entries before the
                // map is built from it.
                base.OriginalSource = value;

                var items = ItemsSource as List<object>;

                // Keys are each entry's index in ItemsSource and every value is false; three
                // entries give keys 0, 1 and 2, all collapsed.
                this.ExpandedElements = items.ToDictionary(item => items.IndexOf(item), itemValue => false);
            }
        }

        public override void BindItem(RecyclerView.ViewHolder holder, Notify.Entities.DataModel.AdditionalCrew.AdditionalCrew item, int position)
        {
            base.BindItem(holder, item, position);

            var viewHolder = (AdditionalCrewManagementOldViewHolder)holder;
            viewHolder.SeatHeader.Text = Notify.Resources.AppResources.AdditionalCrewList_Seat;
            // '-' is passed as the converter parameter for a missing seat.
            viewHolder.SeatText.Text = StringOrDefaultValueConverterConverter.Convert(item.Seat?.FormatedSeat, typeof(string), "-", System.Globalization.CultureInfo.CurrentCulture).ToString();

            // The position must be a key of ExpandedElements, or the indexer throws.
            this.ExpandOrCollapseElements(this.ExpandedElements[position], viewHolder);
        }

        /// <summary>
        /// Collapsing uses Gone, so the rank, check-in and seat fields take no space; their text is
        /// still set on every bind, so expanding only has to show them.
        /// </summary>
        private void ExpandOrCollapseElements(bool expanded, AdditionalCrewManagementOldViewHolder oldViewHolder)
        {
            var visibility = expanded ? ViewStates.Visible : ViewStates.Gone;

            oldViewHolder.RankCrewIdHeader.Visibility = visibility;
            oldViewHolder.RankCrewId.Visibility = visibility;
            oldViewHolder.CheckInHeader.Visibility = visibility;
            oldViewHolder.CheckIn.Visibility = visibility;
            oldViewHolder.SeatHeader.Visibility = visibility;
            oldViewHolder.SeatText.Visibility = visibility;

            // The arrow turns to an absolute angle over 350 ms: -180 when expanded and 0 when
            // collapsed.
            var rotation = expanded ? -180 : 0;
            oldViewHolder.ArrowImage.Animate()?.Rotation(rotation)?.SetDuration(350)?.Start();
        }

        public override RecyclerView.ViewHolder OnCreateItemViewHolder(LayoutInflater inflater, ViewGroup parent, int viewType)
        {
            // One layout and holder type serve every row; viewType is ignored.
            var cell = inflater.Inflate(Resource.Layout.item_additionalcrewmanagement_old, parent, false);

            return new AdditionalCrewManagementOldViewHolder(cell, this);
        }
    }
}
