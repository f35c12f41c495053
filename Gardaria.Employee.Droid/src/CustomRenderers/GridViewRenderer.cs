/*
 * When a grid attaches, builds a RecyclerView with a GridLayoutManager and a GridViewAdapter. The
 * adapter gets the grid's items, the recycler view, the element and the display metrics. The
 * recycler view then becomes the native control. After that, a new ItemsSource is pushed to the
 * adapter, and a change to MinItemWidth recomputes the column count on the same layout manager.
 * The fields are protected so that a derived CreateRecyclerView can fill them.
 */
using System;
using System.ComponentModel;
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Gardaria.Employee.Droid.CustomRenderers;
using Gardaria.Employee.Forms.Controls.GridView;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(GridView), typeof(GridViewRenderer))]
namespace Gardaria.Employee.Droid.CustomRenderers
{
    /// <summary>
    /// Shows a Forms <see cref="GridView"/> as a recycler view laid out in columns: as many
    /// columns as cards of the grid's MinItemWidth fit across the screen (at least one).
    /// </summary>
    public class GridViewRenderer : ViewRenderer<GridView, RecyclerView>
    {
        protected RecyclerView _recyclerView;
        protected GridLayoutManager _layoutManager;

        public GridViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<GridView> e)
        {
            base.OnElementChanged(e);

            // When the element detaches, no recycler view is built.
            if (e.NewElement == null)
            {
                return;
            }

            CreateRecyclerView();
            SetNativeControl(_recyclerView);
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (_recyclerView == null)
            {
                return;
            }

            // New items reach the adapter only if the current adapter is a GridViewAdapter.
            // Otherwise the change is ignored.
            if (e.PropertyName == ItemsView<Cell>.ItemsSourceProperty.PropertyName && _recyclerView.GetAdapter() is GridViewAdapter adapter)
            {
                adapter.Items = Element.ItemsSource;
            }
            else if (e.PropertyName == GridView.MinItemWidthProperty.PropertyName)
            {
                // The span count changes on the existing manager, so no new recycler view is
                // created.
                _layoutManager.SpanCount = ColumnCount();
            }
        }

        /// <summary>
        /// Makes the recycler view with its grid layout and adapter.
        /// </summary>
        protected virtual void CreateRecyclerView()
        {
            _recyclerView = new RecyclerView(Context);
            _layoutManager = new GridLayoutManager(Context, ColumnCount());
            _recyclerView.SetLayoutManager(_layoutManager);
            _recyclerView.SetAdapter(new GridViewAdapter(Element.ItemsSource, _recyclerView, Element, Resources.DisplayMetrics));
        }

        private int ColumnCount()
        {
            var metrics = Resources.DisplayMetrics;
            var screenWidth = metrics.WidthPixels / metrics.Density;
            // The count uses the whole screen width, not the control's own width. Example: 1080 px
            // at density 3 gives 360 dp, and a MinItemWidth of 150 gives (int)2.4 = 2 columns. A
            // MinItemWidth of 400 gives 0, which Math.Max raises to 1. A MinItemWidth of zero or
            // less always gives 1.
            return Element.MinItemWidth > 0 ? Math.Max(1, (int)(screenWidth / Element.MinItemWidth)) : 1;
        }
    }
}
