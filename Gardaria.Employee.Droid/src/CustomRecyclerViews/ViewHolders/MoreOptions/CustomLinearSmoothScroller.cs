/*
 * Smooth scroller for the flow layout. It takes its scroll direction from the layout manager's
 * offset of the target item relative to the first child.
 */
namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.MoreOptions
{
    using Android.Content;
    using Android.Graphics;
    using AndroidX.RecyclerView.Widget;

    public class CustomLinearSmoothScroller : LinearSmoothScroller
    {
        private FlowLayoutManager _manager;

        public CustomLinearSmoothScroller(Context context, FlowLayoutManager manager) : base(context)
        {
            _manager = manager;
        }

        public override PointF ComputeScrollVectorForPosition(int targetPosition)
        {
            // Vertical only: x is zero, and the sign of y gives the direction toward the target.
            return new PointF(0, _manager.getOffsetOfItemToFirstChild(targetPosition, _manager.RecyclerRef));
        }
    }
}
