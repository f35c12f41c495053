/*
 * Extends the Xamarin.Forms CollectionView with bindable sizing, spacing and layout properties,
 * and rebuilds ItemsLayout whenever the spacing, layout kind or column count changes. Selection
 * acts as a tap signal: the first selected item goes to TapCommand, then the selection is cleared
 * so the same item can be tapped again. Each scroll event passes the last visible index to the
 * pagination loader. An assigned ItemTemplate is wrapped in CellViewTemplate, which turns a
 * ViewCell into a ContentView sized from ItemHeight and ItemWidth.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Gardaria.Employee.MVVM.IoC.Pagination;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Collections
{
    /// <summary>
    /// A collection of same-sized items (<see cref="ItemHeight"/>, <see cref="ItemWidth"/>) laid out
    /// as <see cref="CollectionLayout"/> says, <see cref="ItemSpacing"/> apart, inside
    /// <see cref="CollectionPadding"/>. Scrolling tells <see cref="InfiniteListLoader"/> the last
    /// item seen, so it can load the next page; tapping an item runs <see cref="TapCommand"/> with
    /// it. The platform runs <see cref="PreRevealAnimationAsync"/> then
    /// <see cref="RevealAnimationAsync"/> on each cell it shows. An item template may build a cell
    /// (a <see cref="DraggableViewCell"/>): the collection shows the cell's view, sized to
    /// <see cref="ItemHeight"/> and <see cref="ItemWidth"/> when they are set.
    /// </summary>
    public class VPCollectionView : CollectionView
    {
        /// <summary>
        /// ItemHeight has no change callback and is read only when CellViewTemplate builds an item,
        /// so a change affects only items created afterwards. Zero (the default) or a negative
        /// value sets no height request.
        /// </summary>
        public static readonly BindableProperty ItemHeightProperty = BindableProperty.Create(nameof(ItemHeight), typeof(double), typeof(VPCollectionView), 0d);

        public static readonly BindableProperty ItemWidthProperty = BindableProperty.Create(nameof(ItemWidth), typeof(double), typeof(VPCollectionView), 0d);

        /// <summary>
        /// In grid layouts this value is used for both horizontal and vertical spacing; in linear
        /// layouts it is the gap between items. Any change rebuilds ItemsLayout.
        /// </summary>
        public static readonly BindableProperty ItemSpacingProperty = BindableProperty.Create(nameof(ItemSpacing), typeof(double), typeof(VPCollectionView), 0d,
                                                                                              propertyChanged: (bindable, oldValue, newValue) => ((VPCollectionView)bindable).UpdateItemsLayout());

        /// <summary>
        /// The padding is copied into Margin, so it spaces the whole view from its surroundings.
        /// Setting Margin directly afterwards replaces it.
        /// </summary>
        public static readonly BindableProperty CollectionPaddingProperty = BindableProperty.Create(nameof(CollectionPadding), typeof(Thickness), typeof(VPCollectionView), new Thickness(0),
                                                                                                    propertyChanged: (bindable, oldValue, newValue) => ((VPCollectionView)bindable).Margin = (Thickness)newValue);

        public static readonly BindableProperty CollectionLayoutProperty = BindableProperty.Create(nameof(CollectionLayout), typeof(CollectionViewLayout), typeof(VPCollectionView), CollectionViewLayout.Horizontal,
                                                                                                   propertyChanged: (bindable, oldValue, newValue) => ((VPCollectionView)bindable).UpdateItemsLayout());

        /// <summary>
        /// Only the grid layouts use this value, and there it is raised to at least 1, so 0 or -3
        /// gives a single column.
        /// </summary>
        public static readonly BindableProperty ColumnCountProperty = BindableProperty.Create(nameof(ColumnCount), typeof(int), typeof(VPCollectionView), 1,
                                                                                              propertyChanged: (bindable, oldValue, newValue) => ((VPCollectionView)bindable).UpdateItemsLayout());

        public static readonly BindableProperty DisableScrollProperty = BindableProperty.Create(nameof(DisableScroll), typeof(bool), typeof(VPCollectionView), false);

        public static readonly BindableProperty EnableDragAndDropProperty = BindableProperty.Create(nameof(EnableDragAndDrop), typeof(bool), typeof(VPCollectionView), false);

        public static readonly BindableProperty InfiniteListLoaderProperty = BindableProperty.Create(nameof(InfiniteListLoader), typeof(IInfiniteListLoader), typeof(VPCollectionView), null);

        public static readonly BindableProperty TapCommandProperty = BindableProperty.Create(nameof(TapCommand), typeof(ICommand), typeof(VPCollectionView), null);

        public VPCollectionView()
        {
            // The tap handling depends on SelectionChanged, which is raised only when selection is
            // enabled.
            SelectionMode = SelectionMode.Single;
            // Property callbacks run only when a value changes, not for defaults. Without this
            // call, the default Horizontal layout would never be applied, and the base class's own
            // ItemsLayout would stay.
            UpdateItemsLayout();

            // The loader is read at each scroll event, so rebinding InfiniteListLoader takes
            // effect without subscribing again. When no loader is set, scrolling is ignored.
            Scrolled += (sender, e) => InfiniteListLoader?.OnScroll(e.LastVisibleItemIndex);
            SelectionChanged += (sender, e) =>
            {
                var item = e.CurrentSelection.Count > 0 ? e.CurrentSelection[0] : null;
                // Clearing SelectedItem below raises SelectionChanged again with an empty
                // selection. This return keeps that second event from running the command.
                if (item == null)
                {
                    return;
                }

                // If the command refuses the item, the item is still deselected below.
                if (TapCommand != null && TapCommand.CanExecute(item))
                {
                    TapCommand.Execute(item);
                }

                // Without this reset, tapping the already selected item would not raise
                // SelectionChanged again.
                SelectedItem = null;
            };
        }

        public double ItemHeight
        {
            get => (double)GetValue(ItemHeightProperty);
            set => SetValue(ItemHeightProperty, value);
        }

        public double ItemWidth
        {
            get => (double)GetValue(ItemWidthProperty);
            set => SetValue(ItemWidthProperty, value);
        }

        public double ItemSpacing
        {
            get => (double)GetValue(ItemSpacingProperty);
            set => SetValue(ItemSpacingProperty, value);
        }

        public Thickness CollectionPadding
        {
            get => (Thickness)GetValue(CollectionPaddingProperty);
            set => SetValue(CollectionPaddingProperty, value);
        }

        public CollectionViewLayout CollectionLayout
        {
            get => (CollectionViewLayout)GetValue(CollectionLayoutProperty);
            set => SetValue(CollectionLayoutProperty, value);
        }

        public int ColumnCount
        {
            get => (int)GetValue(ColumnCountProperty);
            set => SetValue(ColumnCountProperty, value);
        }

        public bool DisableScroll
        {
            get => (bool)GetValue(DisableScrollProperty);
            set => SetValue(DisableScrollProperty, value);
        }

        public bool EnableDragAndDrop
        {
            get => (bool)GetValue(EnableDragAndDropProperty);
            set => SetValue(EnableDragAndDropProperty, value);
        }

        public IInfiniteListLoader InfiniteListLoader
        {
            get => (IInfiniteListLoader)GetValue(InfiniteListLoaderProperty);
            set => SetValue(InfiniteListLoaderProperty, value);
        }

        public ICommand TapCommand
        {
            get => (ICommand)GetValue(TapCommandProperty);
            set => SetValue(TapCommandProperty, value);
        }

        /// <summary>
        /// Run on a cell before it is shown (e.g. to hide it for its reveal).
        /// </summary>
        public Func<ViewCell, Task> PreRevealAnimationAsync { get; set; }

        /// <summary>
        /// Run on a cell as it is shown.
        /// </summary>
        public Func<ViewCell, Task> RevealAnimationAsync { get; set; }

        /// <summary>
        /// Setting ItemTemplate at the end raises this method again for the wrapped template. The
        /// CellViewTemplate check stops it there, so the template is wrapped only once. Selectors
        /// pass through unwrapped, so cells they produce are not converted.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == ItemTemplateProperty.PropertyName
                && ItemTemplate != null
                && !(ItemTemplate is DataTemplateSelector)
                && !(ItemTemplate is CellViewTemplate))
            {
                ItemTemplate = new CellViewTemplate(ItemTemplate, this);
            }
        }

        /// <summary>
        /// A new layout object is assigned each time. The three grid kinds all produce the same
        /// vertical grid, and Horizontal, like any value not listed, falls to the default branch.
        /// </summary>
        private void UpdateItemsLayout()
        {
            switch (CollectionLayout)
            {
                case CollectionViewLayout.Grid:
                case CollectionViewLayout.VerticalGrid:
                case CollectionViewLayout.VerticalGridHorizontalFlow:
                    ItemsLayout = new GridItemsLayout(Math.Max(1, ColumnCount), ItemsLayoutOrientation.Vertical)
                    {
                        HorizontalItemSpacing = ItemSpacing,
                        VerticalItemSpacing = ItemSpacing
                    };
                    break;
                case CollectionViewLayout.Vertical:
                    ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical) { ItemSpacing = ItemSpacing };
                    break;
                case CollectionViewLayout.Carousel:
                    // Scrolling snaps one item at a time, with that item centred in the view.
                    ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal)
                    {
                        ItemSpacing = ItemSpacing,
                        SnapPointsType = SnapPointsType.MandatorySingle,
                        SnapPointsAlignment = SnapPointsAlignment.Center
                    };
                    break;
                default:
                    ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal) { ItemSpacing = ItemSpacing };
                    break;
            }
        }
    }

    /// <summary>
    /// An item template that turns the cell the given template builds into the view shown for the
    /// item; a template that builds a view is used as it is.
    /// </summary>
    internal class CellViewTemplate : DataTemplate
    {
        /// <summary>
        /// Build runs once for each item the platform creates. It reads ItemHeight and ItemWidth at
        /// that moment, so each item gets fresh content sized from the current values.
        /// </summary>
        public CellViewTemplate(DataTemplate template, VPCollectionView collection)
            : base(() => Build(template, collection))
        {
        }

        private static object Build(DataTemplate template, VPCollectionView collection)
        {
            // Content that is not a ViewCell, such as a plain View, is returned unchanged and gets
            // no size requests.
            var content = template.CreateContent();
            if (!(content is ViewCell cell))
            {
                return content;
            }

            // The view is detached from its cell before it is placed in the host, because a view
            // can have only one parent. The cell itself is not returned, so only its view reaches
            // the collection.
            var view = cell.View;
            cell.View = null;

            var host = new ContentView { Content = view };
            // For example, with ItemHeight 80 and ItemWidth 0, the host gets HeightRequest 80, and
            // its width is left to the layout.
            if (collection.ItemHeight > 0)
            {
                host.HeightRequest = collection.ItemHeight;
            }

            if (collection.ItemWidth > 0)
            {
                host.WidthRequest = collection.ItemWidth;
            }

            return host;
        }
    }
}
