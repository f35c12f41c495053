/*
 * Shows a GridViewExtended on Android by letting the base renderer build its RecyclerView and then
 * replacing that view's adapter with a GridViewAdapterExt.
 */
using Android.Content;
using Android.Views;
using Gardaria.Employee.Staff.Forms.Controls;
using Gardaria.Employee.Droid.CustomRenderers;
using Xamarin.Forms;
using GridViewSpan = AndroidX.RecyclerView.Widget.GridLayoutManager.SpanSizeLookup;
using AndroidX.RecyclerView.Widget;

[assembly: ExportRenderer(typeof(GridViewExtended), typeof(GridViewExtendedRenderer))]
namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class GridViewExtendedRenderer : GridViewRenderer
    {
        public GridViewExtendedRenderer(Context context) : base(context)
        {

        }

        protected override void CreateRecyclerView()
        {
            base.CreateRecyclerView();
            // The adapter is built after the base call so that _recyclerView already exists. It
            // gets the element's items, the element itself and the screen's display metrics.
            var gridViewAdapter = new GridViewAdapterExt(Element.ItemsSource, _recyclerView, (GridViewExtended)Element, Resources.DisplayMetrics);

            _recyclerView.SetAdapter(gridViewAdapter);
        }
    }
}
