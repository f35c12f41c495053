using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gardaria.Employee.Forms.Controls.GridView;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Gardaria.Employee.Droid.CustomRenderers
{
    /// <summary>
    /// The kinds of rows of a grid: an item, or the header of a group.
    /// </summary>
    public enum HeaderTypes
    {
        Common = 0,
        GroupHeader = 1
    }

    /// <summary>
    /// Adapter of a Forms <see cref="GridView"/> shown in a recycler view: each item (and, with
    /// grouping on, each group followed by its items) gets a cell made from the grid's item (or
    /// group header) template, which is given the item as its binding context. Tapping an item
    /// tells the grid the row was tapped, so it selects the item and raises ItemTapped. The rows
    /// follow the changes of an observable source.
    /// </summary>
    public class GridViewAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// The Platform property of Forms elements (hidden from code completion); a cell made
        /// outside the grid gets the grid's platform through it, so it renders as the grid's
        /// other views do.
        /// </summary>
        public static readonly PropertyInfo PlatformProperty = typeof(Element).GetProperty("Platform", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

        private readonly RecyclerView _recyclerView;
        private readonly GridView _gridView;
        private readonly DisplayMetrics _displayMetrics;
        private IEnumerable _items;
        private List<Row> _rows = new List<Row>();

        public GridViewAdapter(IEnumerable items, RecyclerView recyclerView, GridView gridView, DisplayMetrics displayMetrics)
        {
            _recyclerView = recyclerView;
            _gridView = gridView;
            _displayMetrics = displayMetrics;
            Items = items;
        }

        /// <summary>
        /// The grid's source: its items, or its groups when grouping is on.
        /// </summary>
        public IEnumerable Items
        {
            get => _items;
            set
            {
                if (_items is INotifyCollectionChanged oldSource)
                {
                    oldSource.CollectionChanged -= OnItemsChanged;
                }

                _items = value;
                if (_items is INotifyCollectionChanged newSource)
                {
                    newSource.CollectionChanged += OnItemsChanged;
                }

                Reload();
            }
        }

        public override int ItemCount => _rows.Count;

        public override int GetItemViewType(int position) => (int)_rows[position].Type;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var template = viewType == (int)HeaderTypes.Common ? _gridView.ItemTemplate : _gridView.GroupHeaderTemplate;
            var cell = template?.CreateContent() as FastGridCell;
            if (cell != null && PlatformProperty != null)
            {
                PlatformProperty.SetValue(cell, PlatformProperty.GetValue(_gridView));
            }

            var container = new GridViewCellContainer(parent.Context, cell, parent, new Size(_gridView.MinItemWidth, _gridView.RowHeightTodo));
            if (viewType == (int)HeaderTypes.Common)
            {
                container.Click += MainView_Click;
            }

            return new GridViewCell(container);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var row = _rows[position];
            ((GridViewCell)holder).ViewCellContainer.Update(row.Item, row.GroupIndex, row.IndexInGroup);
        }

        /// <summary>
        /// Pixels covering <paramref name="dp"/> units on this display.
        /// </summary>
        protected int ConvertDpToPixels(int dp)
        {
            return (int)Math.Round(dp * _displayMetrics.Density, MidpointRounding.AwayFromZero);
        }

        protected void MainView_Click(object sender, EventArgs e)
        {
            if (sender is GridViewCellContainer container && container.IsBound)
            {
                _gridView.NotifyRowTapped(container.GroupIndex, container.IndexInGroup, container.ViewCell);
            }
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Reload();
        }

        private void Reload()
        {
            var rows = new List<Row>();
            if (_items != null)
            {
                if (_gridView.IsGroupingEnabled)
                {
                    var groupIndex = 0;
                    foreach (var group in _items)
                    {
                        rows.Add(new Row(group, HeaderTypes.GroupHeader, groupIndex, -1));
                        var indexInGroup = 0;
                        foreach (var item in group as IEnumerable ?? Enumerable.Empty<object>())
                        {
                            rows.Add(new Row(item, HeaderTypes.Common, groupIndex, indexInGroup++));
                        }

                        groupIndex++;
                    }
                }
                else
                {
                    var index = 0;
                    foreach (var item in _items)
                    {
                        rows.Add(new Row(item, HeaderTypes.Common, 0, index++));
                    }
                }
            }

            _rows = rows;
            NotifyDataSetChanged();
        }

        private sealed class Row
        {
            public Row(object item, HeaderTypes type, int groupIndex, int indexInGroup)
            {
                Item = item;
                Type = type;
                GroupIndex = groupIndex;
                IndexInGroup = indexInGroup;
            }

            public object Item { get; }

            public HeaderTypes Type { get; }

            public int GroupIndex { get; }

            public int IndexInGroup { get; }
        }

        /// <summary>
        /// Holder of one grid row's container.
        /// </summary>
        public class GridViewCell : RecyclerView.ViewHolder
        {
            public GridViewCell(GridViewCellContainer view) : base(view)
            {
                ViewCellContainer = view;
            }

            public GridViewCellContainer ViewCellContainer { get; }
        }
    }

    /// <summary>
    /// The native view of one grid row: it holds the row's cell (made from the grid's template),
    /// sized to the grid's item size, and gives the cell the row's item as binding context.
    /// </summary>
    public class GridViewCellContainer : FrameLayout
    {
        private readonly CellRenderer.CellContainer _cellView;

        public GridViewCellContainer(Context context, FastGridCell viewCell, ViewGroup parent, Size size) : base(context)
        {
            ViewCell = viewCell;
            Size = size;
            var density = context.Resources.DisplayMetrics.Density;
            LayoutParameters = new ViewGroup.LayoutParams((int)Math.Round(size.Width * density), (int)Math.Round(size.Height * density));
            Clickable = true;

            _cellView = (CellRenderer.CellContainer)new ViewCellRenderer().GetCell(viewCell, null, parent, context);
            AddView(_cellView);
        }

        public FastGridCell ViewCell { get; }

        /// <summary>
        /// Item size in device-independent units.
        /// </summary>
        public Size Size { get; }

        public object Item { get; private set; }

        public int GroupIndex { get; private set; }

        public int IndexInGroup { get; private set; }

        public bool IsBound { get; private set; }

        public void Update(object item, int groupIndex, int indexInGroup)
        {
            Item = item;
            GroupIndex = groupIndex;
            IndexInGroup = indexInGroup;
            IsBound = true;
            if (ViewCell != null)
            {
                ViewCell.BindingContext = item;
            }
        }
    }
}
