/*
 * Grid view adapter that builds each RecyclerView cell from the GridViewExtended's templates. Each
 * cell is wrapped in a container whose minimum size comes from the grid's item width and row
 * height, and click handling is attached to ordinary items. The grid is kept in a field because
 * view-holder creation reads its templates and sizes.
 */
using Android.Views;
using Android.Util;
using Gardaria.Employee.Forms.Controls.GridView;
using Gardaria.Employee.Staff.Forms.Controls;
using AndroidX.RecyclerView.Widget;
using System.Collections;
using Xamarin.Forms;
using static Android.Views.ViewGroup;

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class GridViewAdapterExt : GridViewAdapter
    {
        Staff.Forms.Controls.GridViewExtended _gridView;

        public GridViewAdapterExt(IEnumerable items, RecyclerView recyclerView, GridViewExtended gridView,DisplayMetrics displayMetrics) : 
            base(items, recyclerView, gridView, displayMetrics)
        {
            _gridView = gridView;
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            Forms.Controls.GridView.FastGridCell cell;
            // The view type picks the template: Common items use ItemTemplate, and any other type
            // uses GroupHeaderTemplate. Both templates must produce a FastGridCell.
            cell = viewType == (int)HeaderTypes.Common ? _gridView.ItemTemplate.CreateContent() as Forms.Controls.GridView.FastGridCell : _gridView.GroupHeaderTemplate.CreateContent() as FastGridCell;

            // Copies the grid's value of this attached platform property onto the new cell, so
            // each cell carries the same setting as its grid.
            var isHorizontalLayout = GridViewAdapter.PlatformProperty.GetValue(_gridView);
            GridViewAdapter.PlatformProperty.SetValue(cell, isHorizontalLayout);

            var size = new Size(_gridView.MinItemWidth, _gridView.RowHeightTodo);
            var container = new GridViewCellContainer(parent.Context, cell, parent, size);
            // Only common items get the click handler; group headers get none from the adapter.
            if (viewType == (int)HeaderTypes.Common)
            {
                container.Click += MainView_Click;
            }

            // Common rows take the grid's row height. Headers take their view's HeightRequest
            // unless it is -1 (unset), and otherwise the cell's RenderHeight: a header with
            // HeightRequest -1 and RenderHeight 40 measures 40.
            var measuredHeight = viewType == (int)HeaderTypes.Common ? System.Convert.ToInt32(_gridView.RowHeightTodo):
               cell.View.HeightRequest != -1 ? System.Convert.ToInt32(cell.View.HeightRequest) :
               System.Convert.ToInt32(cell.RenderHeight);
            var measuredWidth = System.Convert.ToInt32(_gridView.MinItemWidth);

            // Sizes are in device-independent units and are converted to pixels before being set
            // as the container's minimum size.
            var pixelsWidth = ConvertDpToPixels(measuredWidth);
            var pixelsHeignt = ConvertDpToPixels(measuredHeight);
            container.SetMinimumWidth(pixelsWidth);
            container.SetMinimumHeight(pixelsHeignt);

            return new GridViewCell(container);
        }
    }
}
