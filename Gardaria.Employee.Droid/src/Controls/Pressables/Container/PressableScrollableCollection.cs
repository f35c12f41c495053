/*
 * Shows pressable items in a RecyclerView, either as a horizontally scrolling strip or as a
 * single-row grid, depending on layout attributes. It also exposes the selected item and the
 * enabled state to callers and bindings. The constructors that take attributes run InitControl,
 * which builds the PressableAdapter, the layout manager and the spacing decoration. The adapter
 * later reads Manager and SpacingDecoration back from this control. Setting the selection here, or
 * through a click routed from the adapter, updates the adapter's pressed rows before the change
 * event and the command run.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Binding.Extensions;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using Gardaria.Employee.MVVM.Extensions;
using Gardaria.Employee.Services.IModels.Pressables;

namespace Gardaria.Employee.Droid.Controls.Pressables.Container
{
    public class PressableScrollableCollection : MvxRecyclerView
    {
        private PressableAdapter _adapter;
        private IPressable _selectedItem;
        private bool _isEnabled = true;

        public PressableScrollableCollection(IntPtr javaReference, JniHandleOwnership transfer) : base(
            javaReference, transfer)
        {
        }

        public PressableScrollableCollection(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            InitControl(attrs);
        }

        public PressableScrollableCollection(Context context, IAttributeSet attrs, int defStyle) : base(context,
            attrs, defStyle)
        {
            InitControl(attrs);
        }

        public PressableScrollableCollection(Context context, IAttributeSet attrs, int defStyle,
            IMvxRecyclerAdapter adapter) : base(context, attrs, defStyle, adapter)
        {
            InitControl(attrs);
        }

        public event EventHandler OnSelectedItemChanged;
        public IMvxCommand OnSelectedChangedCommand { get; set; }

        public int LayoutTemplate { get; set; }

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
                // Passes the flag to the adapter, which rebinds all rows.
                _adapter.IsEnabled = _isEnabled;
            }
        }

        public IPressable SelectedItem
        {
            get => _selectedItem;

            set
            {
                if (_selectedItem == value)
                {
                    return;
                }

                _selectedItem = value;
                // The rows are updated before the event and command run, so handlers see the new
                // pressed state already applied.
                _adapter.SetSelectedItem(value);
                OnSelectedItemChanged?.Invoke(this, null);
                OnSelectedChangedCommand?.ExecuteAsyncAndForgetIfAble();
            }
        }

        public SpacingItemDecoration SpacingDecoration { get; private set; }

        public RecyclerView.LayoutManager Manager { get; private set; }

        public void InitControl(IAttributeSet attrs)
        {
            var typedArray = Context.ObtainStyledAttributes(attrs, Resource.Styleable.pressable_scrollable_collection);
            // When an attribute is missing, the control defaults to scrolling mode with zero item
            // size, margins and separator.
            var isScrollable = typedArray.GetBoolean(Resource.Styleable.pressable_scrollable_collection_collection_scrollable, true);
            LayoutTemplate = typedArray.GetResourceId(Resource.Styleable.pressable_scrollable_collection_layout_template, 0);
            var itemHeight = typedArray.GetDimensionPixelOffset(Resource.Styleable.pressable_scrollable_collection_item_height, 0);
            var itemWidth = typedArray.GetDimensionPixelOffset(Resource.Styleable.pressable_scrollable_collection_item_width, 0);
            var rightSpacing = typedArray.GetDimensionPixelOffset(Resource.Styleable.pressable_scrollable_collection_item_margin_end, 0);
            var leftSpacing = typedArray.GetDimensionPixelOffset(Resource.Styleable.pressable_scrollable_collection_item_margin_start, 0);
            var separator = typedArray.GetDimensionPixelOffset(Resource.Styleable.pressable_scrollable_collection_separator_spacing, 0);

            _adapter = new PressableAdapter(LayoutTemplate, itemWidth, itemHeight, isScrollable, this);
            // A grid starts with the current item count as its span count, or 1 when there are
            // none. The adapter resets this each time its ItemsSource is set.
            Manager = !isScrollable ? new GridLayoutManager(Context, ItemsSource?.Count() ?? 1, GridLayoutManager.Vertical, false) : new LinearLayoutManager(Context, LinearLayoutManager.Horizontal, false);

            // Removing the previous decoration stops repeated InitControl calls from stacking
            // their offsets.
            if (SpacingDecoration != null)
            {
                RemoveItemDecoration(SpacingDecoration);
            }

            SpacingDecoration = new SpacingItemDecoration(right: leftSpacing, left: rightSpacing, separator: separator);
            AddItemDecoration(SpacingDecoration);
            // The adapter's ItemsSource setter reads Manager and SpacingDecoration, so both exist
            // before the adapter is attached.
            SetLayoutManager(Manager);
            Adapter = _adapter;
        }
    }
}
