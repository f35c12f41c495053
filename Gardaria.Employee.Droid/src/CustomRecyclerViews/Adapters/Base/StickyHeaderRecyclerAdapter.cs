using System.Collections.Generic;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.ViewModels;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Notify.MVVM.Extensions;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Base
{
    /// <summary>
    /// Shows grouped items as one list: each group key is a header row followed by the group's
    /// items. Header rows are made and bound by the header decoration, the same one that draws the
    /// sticky header over the list; item rows are made and bound by the subclass.
    /// </summary>
    public abstract class StickyHeaderRecyclerAdapter<TKey, TItem> : MvxRecyclerAdapter
    {
        #region Constants

        /// <summary>
        /// View type of the header rows; kept apart from the small view types subclasses use.
        /// </summary>
        private const int HeaderViewType = int.MaxValue;

        #endregion

        #region Fields

        private readonly SectionCallback<TKey> _sectionCallback;
        private readonly RecyclerSectionItemDecoration<TKey> _headerDecoration;
        private MvxObservableCollection<ObservableGroupCollection<TKey, TItem>> _originalSource;

        #endregion

        #region Constructors

        /// <summary>
        /// The section callback is given the flattened list whenever the source changes, so the
        /// decoration sharing it finds the same sections as the adapter.
        /// </summary>
        protected StickyHeaderRecyclerAdapter(SectionCallback<TKey> sectionCallback, RecyclerSectionItemDecoration<TKey> headerDecoration)
        {
            _sectionCallback = sectionCallback;
            _headerDecoration = headerDecoration;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The grouped source. Setting it shows its flattened copy (key, items, key, items...);
        /// later changes inside the groups reach the rows only when it is set again. A null source
        /// shows no rows.
        /// </summary>
        public virtual MvxObservableCollection<ObservableGroupCollection<TKey, TItem>> OriginalSource
        {
            get => _originalSource;
            set
            {
                _originalSource = value;

                IList<object> flattened = value == null ? new List<object>() : value.ToUniqueList();

                _sectionCallback.Source = flattened;
                ItemsSource = flattened;
            }
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        public override int GetItemViewType(int position)
        {
            return GetItem(position) is TKey ? HeaderViewType : GetViewTypeForItem(position);
        }

        /// <summary>
        /// View type of the item row at the position; one kind unless overridden.
        /// </summary>
        public virtual int GetViewTypeForItem(int position)
        {
            return 0;
        }

        /// <inheritdoc />
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == HeaderViewType)
            {
                return new SectionHeaderViewHolder(_headerDecoration.InflateHeaderView(parent));
            }

            var inflater = BindingContext?.LayoutInflaterHolder?.LayoutInflater ?? LayoutInflater.From(parent.Context);

            return OnCreateItemViewHolder(inflater, parent, viewType);
        }

        /// <inheritdoc />
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var rawItem = GetItem(position);

            if (rawItem is TKey key)
            {
                BindHeader(holder, key);
                return;
            }

            BindItem(holder, rawItem is TItem item ? item : default, position);
        }

        /// <summary>
        /// Writes the key into the header row through the header decoration.
        /// </summary>
        public virtual void BindHeader(RecyclerView.ViewHolder holder, TKey headerItem)
        {
            _headerDecoration.BindHeader(headerItem, holder.ItemView);
        }

        /// <summary>
        /// Binds the item row at the position.
        /// </summary>
        public abstract void BindItem(RecyclerView.ViewHolder holder, TItem item, int position);

        /// <summary>
        /// Makes the holder of an item row of the view type.
        /// </summary>
        public abstract RecyclerView.ViewHolder OnCreateItemViewHolder(LayoutInflater inflater, ViewGroup parent, int viewType);

        #endregion

        #region Nested Types

        /// <summary>
        /// Holds a header row's view; the header has no bindings of its own.
        /// </summary>
        private sealed class SectionHeaderViewHolder : RecyclerView.ViewHolder
        {
            public SectionHeaderViewHolder(View itemView) : base(itemView)
            {
            }
        }

        #endregion
    }
}
