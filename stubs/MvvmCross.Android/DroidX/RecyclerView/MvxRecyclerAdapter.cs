// Stand-in for MvvmCross (Android): a recycler adapter over an ItemsSource whose view holders bind to their items.
using System.Collections;
using System.Collections.Specialized;
using Android.Views;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Adapter = AndroidX.RecyclerView.Widget.RecyclerView.Adapter;
using ViewHolder = AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder;

namespace MvvmCross.DroidX.RecyclerView
{
    /// <summary>
    /// Shows the items of <see cref="ItemsSource"/>, following its collection changes. Derived
    /// adapters make the view holders (<see cref="InflateViewForHolder"/> inflates an item layout);
    /// binding a holder gives it its item as data context.
    /// </summary>
    public abstract class MvxRecyclerAdapter : Adapter, IMvxRecyclerAdapter
    {
        private IEnumerable _itemsSource;
        private INotifyCollectionChanged _observed;

        /// <summary>
        /// Uses the binding context current on the context stack (the screen being built), or one
        /// of its own when there is none.
        /// </summary>
        protected MvxRecyclerAdapter()
            : this(CurrentBindingContext())
        {
        }

        protected MvxRecyclerAdapter(IMvxAndroidBindingContext bindingContext)
        {
            BindingContext = bindingContext ?? new MvxAndroidBindingContext(global::Android.App.Application.Context, null);
        }

        public IMvxAndroidBindingContext BindingContext { get; }

        public virtual IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                if (ReferenceEquals(_itemsSource, value))
                {
                    return;
                }

                if (_observed != null)
                {
                    _observed.CollectionChanged -= OnItemsSourceCollectionChanged;
                }

                _itemsSource = value;
                _observed = value as INotifyCollectionChanged;
                if (_observed != null)
                {
                    _observed.CollectionChanged += OnItemsSourceCollectionChanged;
                }

                NotifyDataSetChanged();
            }
        }

        public override int ItemCount => ItemsSource?.Count() ?? 0;

        /// <summary>The item shown at the view position, or null without items.</summary>
        public virtual object GetItem(int viewPosition)
        {
            var items = ItemsSource;
            return items == null || viewPosition < 0 || viewPosition >= items.Count() ? null : items.ElementAt(viewPosition);
        }

        /// <summary>The view position of the item at a position of ItemsSource (the same here).</summary>
        public virtual int GetViewPosition(int itemsSourcePosition)
        {
            return itemsSourcePosition;
        }

        public override void OnBindViewHolder(ViewHolder holder, int position)
        {
            if (holder is IMvxRecyclerViewHolder mvxHolder)
            {
                mvxHolder.DataContext = GetItem(position);
            }
        }

        public override void OnViewRecycled(ViewHolder holder)
        {
            (holder as IMvxRecyclerViewHolder)?.OnViewRecycled();
            base.OnViewRecycled(holder);
        }

        /// <summary>Inflates the item layout <paramref name="viewType"/> for a holder, sized by <paramref name="parent"/>.</summary>
        protected virtual View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
        {
            return bindingContext.BindingInflate(viewType, parent, false);
        }

        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Mvx.IoCProvider.TryResolve(out IMvxMainThreadAsyncDispatcher dispatcher))
            {
                dispatcher.ExecuteOnMainThread(() => NotifyCollectionChanged(e));
            }
            else
            {
                NotifyCollectionChanged(e);
            }
        }

        private void NotifyCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add when e.NewStartingIndex >= 0:
                    NotifyItemRangeInserted(GetViewPosition(e.NewStartingIndex), e.NewItems.Count);
                    break;
                case NotifyCollectionChangedAction.Remove when e.OldStartingIndex >= 0:
                    NotifyItemRangeRemoved(GetViewPosition(e.OldStartingIndex), e.OldItems.Count);
                    break;
                case NotifyCollectionChangedAction.Replace when e.NewStartingIndex >= 0:
                    NotifyItemRangeChanged(GetViewPosition(e.NewStartingIndex), e.NewItems.Count);
                    break;
                case NotifyCollectionChangedAction.Move when e.OldStartingIndex >= 0 && e.NewStartingIndex >= 0:
                    NotifyItemMoved(GetViewPosition(e.OldStartingIndex), GetViewPosition(e.NewStartingIndex));
                    break;
                default:
                    NotifyDataSetChanged();
                    break;
            }
        }

        private static IMvxAndroidBindingContext CurrentBindingContext()
        {
            return Mvx.IoCProvider.TryResolve(out IMvxBindingContextStack<IMvxAndroidBindingContext> stack) ? stack.Current : null;
        }
    }
}
