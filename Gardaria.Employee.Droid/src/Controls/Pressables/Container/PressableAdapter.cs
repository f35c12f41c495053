/*
 * Feeds IPressable items into RecyclerView rows for the owning PressableScrollableCollection and
 * keeps the rows' pressed state in step with one selected item. A click in a row calls
 * OnClickPressable, which sets the collection's SelectedItem. The collection then calls
 * SetSelectedItem, which marks the new item pressed, unpresses one previously pressed item and
 * refreshes only those rows. In grid mode, replacing ItemsSource also resets the span count and
 * passes the items to the spacing decoration. The size given to each row in OnCreateViewHolder
 * depends on whether the collection scrolls.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Binding.Extensions;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Services.IModels.Pressables;
using Xamarin.Forms.Internals;

namespace Gardaria.Employee.Droid.Controls.Pressables.Container
{
    public class PressableAdapter : MvxRecyclerAdapter
    {
        private IPressable _selectedItem;
        private IEnumerable _itemsSource;

        /// <summary>
        /// The cast is deferred, so each LINQ call below walks the current source again.
        /// </summary>
        private IEnumerable<IPressable> _castedItemsSource => _itemsSource?.Cast<IPressable>();

        private readonly int _layoutTemplate;
        private PressableScrollableCollection _pressableScrollableCollection;
        private int _itemWidth;
        private int _itemHeight;
        private bool _isScrollable;

        private bool _isEnabled = true;
        public PressableAdapter(int layoutTemplate, int itemWidth, int itemHeight, bool isScrollable, PressableScrollableCollection control)
        {
            _layoutTemplate = layoutTemplate;
            _itemWidth = itemWidth;
            _itemHeight = itemHeight;
            _isScrollable = isScrollable;
            _pressableScrollableCollection = control;
            // Takes the owning control's enabled state so the first rows drawn match it.
            _isEnabled = control.IsEnabled;
        }

        public bool IsEnabled
        {
            get => _isEnabled;

            set
            {
                if (value == _isEnabled)
                {
                    return;
                }

                _isEnabled = value;
                // Rebinds every row so each view holder gets the new flag in OnBindViewHolder.
                NotifyDataSetChanged();
            }
        }

        public override IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                _itemsSource = value;

                if (_pressableScrollableCollection.Manager is GridLayoutManager manager)
                {
                    _pressableScrollableCollection.SpacingDecoration.ItemsSource = _castedItemsSource;
                    // In grid mode each item gets its own column, so all items share one row. For
                    // example, 4 items give a span count of 4. A null or empty source falls back
                    // to 1, because a span count must be positive.
                    manager.SpanCount = System.Math.Max(_itemsSource?.Count() ?? 1, 1);
                }

                NotifyDataSetChanged();
            }
        }

        public override int ItemCount => ItemsSource?.Count() ?? 0;

        public void SetSelectedItem(IPressable value)
        {
            // Reference comparison. Selecting the same instance again does nothing, so the second
            // call made through OnClickPressable and the collection returns here.
            if (_selectedItem == value)
            {
                return;
            }

            _selectedItem = value;
            // A null value only clears the stored selection.
            if (value == null)
            {
                return;
            }

            _selectedItem.Pressed = true;

            HandleSelectedItem(value);
        }

        private void HandleSelectedItem(IPressable value)
        {
            // Rows are matched by Value, not by reference, so another instance with the same Value
            // still finds its row. The data index is turned into an adapter position before the
            // row is refreshed.
            int index = _castedItemsSource.IndexOf((v) => value.Value == v.Value);
            NotifyItemChanged(GetViewPosition(index));

            // Only the first other pressed item is cleared here. Rows already bound are also
            // corrected on their next bind, through OnBindViewHolder.
            var alreadyPressed = _castedItemsSource.FirstOrDefault(p => p.Pressed && value.Value != p.Value);

            if (alreadyPressed != null)
            {
                alreadyPressed.Pressed = false;

                int alreadyPressedIndex = _castedItemsSource.IndexOf(alreadyPressed);

                NotifyItemChanged(GetViewPosition(alreadyPressedIndex));
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = (PressableViewHolder)holder;

            if (ItemsSource == null)
            {
                return;
            }

            if (!_castedItemsSource.Any())
            {
                return;
            }

            var item = _castedItemsSource.ElementAt(position);

            if (_selectedItem != null)
            {
                // Once a selection exists, Pressed is recomputed on every bind, so recycled views
                // do not keep a stale pressed look. With no selection, the item's own Pressed flag
                // is drawn unchanged.
                item.Pressed = _selectedItem.Value == item.Value;
            }

            viewHolder.IsEnabled = IsEnabled;
            viewHolder.Draw(item);
            // Assigned again on each bind because holders are recycled across items.
            viewHolder.PressableControl.OnClicked = OnClickPressable;
            viewHolder.DataContext = item;
        }

        private void OnClickPressable(IPressable item)
        {
            // Goes through the collection first so its event and command fire. The collection's
            // setter calls SetSelectedItem, so the call on the next line returns early.
            _pressableScrollableCollection.SelectedItem = item;
            SetSelectedItem(item);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);

            var view = InflateViewForHolder(parent, _layoutTemplate, bindingContext);
            // In scrollable mode the row wraps its content, and its first child gets the fixed
            // item width and height. In grid mode both fill the parent's width, so the columns
            // share the space. The inflated template's root must be a ViewGroup with at least one
            // child.
            view.LayoutParameters = new LinearLayout.LayoutParams(_isScrollable ? LinearLayout.LayoutParams.WrapContent : LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            var childView = new LinearLayout.LayoutParams(_isScrollable ? _itemWidth : LinearLayout.LayoutParams.MatchParent, _itemHeight)
            {
                Gravity = GravityFlags.CenterVertical
            };
            (view as ViewGroup).GetChildAt(0).LayoutParameters = childView;

            return new PressableViewHolder(view, bindingContext);
        }
    }
}
