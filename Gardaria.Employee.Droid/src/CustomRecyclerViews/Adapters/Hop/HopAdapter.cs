/*
 * Shows hop-on routes from an observable collection by keeping a private List copy as ItemsSource
 * and updating that copy when the collection changes. Removals are mirrored one item at a time so
 * the list can animate a single removal, while any other change replaces the copy. Each row is
 * bound by setting its holder's DataContext to the item at its position.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Binding;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using Gardaria.Employee.Notify.MVVM.ViewModels.HopOn.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.Hop;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Hop
{
    public class HopAdapter : MvxRecyclerAdapter
    {
        private MvxObservableCollection<HopOnRouteView> _customItemSource;

        public IMvxCommand<HopOnRouteView> RequestRouteCommand { get; set; }

        /// <summary>
        /// This cast works because the setters assign a List&lt;HopOnRouteView&gt; to ItemsSource.
        /// </summary>
        private List<HopOnRouteView> ItemSourceList => ItemsSource as List<HopOnRouteView>;

        public MvxObservableCollection<HopOnRouteView> CustomItemSource
        {
            get => _customItemSource;
            set
            {
                _customItemSource = value;

                // A null collection is stored, but ItemsSource keeps its previous list.
                if (_customItemSource == null) return;

                _customItemSource.CollectionChanged += OnCollectionItemsChanged;

                // ItemsSource gets a copy, so after this the adapter's list changes only through
                // OnCollectionItemsChanged.
                ItemsSource = _customItemSource.ToList();
            }
        }

        public sealed override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each holder gets its own binding context, built from the parent's context and the
            // adapter's inflater holder.
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);

            var itemView = InflateViewForHolder(parent, Resource.Layout.item_hop, bindingContext);

            return new HopViewHolder(itemView, bindingContext, this);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var itemBindingContext = GetItem(position);

            if (holder is IMvxRecyclerViewHolder recyclerViewHolder)
            {
                // Setting DataContext moves the holder's bindings to this row's route.
                recyclerViewHolder.DataContext = itemBindingContext;
            }
        }

        private void OnCollectionItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Remove is mirrored into the copy; any other change takes a fresh copy.
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // OldStartingIndex is the removed item's index in the source collection, and it
                // matches the copy as long as the two stay in step.
                ItemSourceList.RemoveAt(e.OldStartingIndex);
                NotifyItemRemoved(e.OldStartingIndex);
            }
            else
            {
                // Reset, additions, moves and replacements take a fresh copy of the whole collection.
                ItemsSource = _customItemSource.ToList();
            }
        }
    }
}
