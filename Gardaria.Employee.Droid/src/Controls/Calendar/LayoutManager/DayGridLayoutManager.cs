/*
 * Lays out the month's day cells in a grid, with the cell height forced to one sixth of the grid's
 * height so that six week rows fill it.
 */
using Android.Content;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;

namespace Gardaria.Employee.Droid.Controls.Calendar.LayoutManager
{
    public class DayGridLayoutManager : GridLayoutManager
    {
        private readonly MvxRecyclerView _recyclerView;

        public DayGridLayoutManager(Context context, int spanCount, MvxRecyclerView recyclerView) : base(context, spanCount)
        {
            _recyclerView = recyclerView;
        }

        /// <summary>
        /// Rewrites the height of every checked cell's parameters and accepts all of them.
        /// </summary>
        public override bool CheckLayoutParams(RecyclerView.LayoutParams lp)
        {
            lp.Height = Height / 6;

            return true;
        }
    }
}
