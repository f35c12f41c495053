// Stand-in for the Android host (AndroidX.RecyclerView): a recycler view shows its adapter's items.
// As on Android, a new adapter or a change the adapter announces is laid out on the next layout
// pass, posted to the main looper, not while the caller runs. The host has no screen to fill, so
// that pass makes and binds every item (as for an unbounded list): each position gets a view
// holder whose item view is a child of the recycler view, or the changed positions are rebound.
// A linear layout manager (or a grid's) measures and places the items one after the other in its
// direction, a grid's in rows of its span count; a finger's drag in that direction scrolls them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        private readonly List<ItemDecoration> _decorations = new List<ItemDecoration>();
        private readonly List<ViewHolder> _holders = new List<ViewHolder>();
        private readonly List<(int Start, int Count)> _changedRanges = new List<(int Start, int Count)>();
        private bool _dataSetChanged;
        private bool _layoutPosted;
        private Adapter _adapter;
        private LayoutManager _layoutManager;
        private Android.Widget.Drag _drag;

        public RecyclerView(Context context) : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public const int NoPosition = -1;

        public virtual Adapter GetAdapter() => _adapter;

        /// <summary>
        /// Shows the adapter's items: the old rows go now, the new ones are made and bound on the
        /// next layout pass.
        /// </summary>
        public virtual void SetAdapter(Adapter adapter)
        {
            _adapter?.Detach(this);
            Clear();
            _adapter = adapter;
            _adapter?.Attach(this);
            Rebuild();
        }

        public LayoutManager GetLayoutManager() => _layoutManager;

        public virtual void SetLayoutManager(LayoutManager layout)
        {
            _layoutManager?.SetRecyclerView(null);
            _layoutManager = layout;
            _layoutManager?.SetRecyclerView(this);
            RequestLayout();
        }

        public void AddItemDecoration(ItemDecoration decor)
        {
            _decorations.Add(decor);
            Invalidate();
        }

        public void RemoveItemDecoration(ItemDecoration decor)
        {
            _decorations.Remove(decor);
            Invalidate();
        }

        /// <summary>
        /// The adapter position of the item the view shows, or NoPosition.
        /// </summary>
        public int GetChildAdapterPosition(View child)
        {
            return _holders.FirstOrDefault(holder => holder.ItemView == child)?.AdapterPosition ?? NoPosition;
        }

        /// <summary>
        /// The offsets the decorations ask around the item view.
        /// </summary>
        private Rect GetItemDecorInsets(View child)
        {
            var total = new Rect();
            foreach (var decoration in _decorations)
            {
                var rect = new Rect();
                decoration.GetItemOffsets(rect, child, this, new State(_adapter?.ItemCount ?? 0));
                total.Set(total.Left + rect.Left, total.Top + rect.Top, total.Right + rect.Right, total.Bottom + rect.Bottom);
            }

            return total;
        }

        public override void Draw(Canvas canvas)
        {
            var state = new State(_adapter?.ItemCount ?? 0);
            base.Draw(canvas);
            foreach (var decoration in _decorations)
            {
                decoration.OnDrawOver(canvas, this, state);
            }
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            var state = new State(_adapter?.ItemCount ?? 0);
            foreach (var decoration in _decorations)
            {
                decoration.OnDraw(canvas, this, state);
            }
        }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);

        /// <summary>
        /// Every position is made and bound again on the next layout pass.
        /// </summary>
        internal void Rebuild() => RequestItemsLayout(true, 0, 0);

        /// <summary>
        /// The positions are bound again on the next layout pass.
        /// </summary>
        internal void Rebind(int positionStart, int itemCount) => RequestItemsLayout(false, positionStart, itemCount);

        /// <summary>
        /// Notes the change and posts one layout pass to the main looper for the changes noted
        /// until it runs, as Android's next traversal.
        /// </summary>
        private void RequestItemsLayout(bool dataSetChanged, int positionStart, int itemCount)
        {
            lock (_changedRanges)
            {
                _dataSetChanged |= dataSetChanged;
                _changedRanges.Add((positionStart, itemCount));
                if (_layoutPosted)
                {
                    return;
                }

                _layoutPosted = true;
            }

            RequestLayout();
            new Handler(Looper.MainLooper).Post(LayoutItems);
        }

        /// <summary>
        /// The layout pass: makes and binds every position after a data set change, else binds
        /// the changed positions again.
        /// </summary>
        private void LayoutItems()
        {
            bool dataSetChanged;
            (int Start, int Count)[] changedRanges;
            lock (_changedRanges)
            {
                dataSetChanged = _dataSetChanged;
                changedRanges = _changedRanges.ToArray();
                _dataSetChanged = false;
                _changedRanges.Clear();
                _layoutPosted = false;
            }

            if (!dataSetChanged)
            {
                foreach (var (start, count) in changedRanges)
                {
                    foreach (var holder in _holders.Where(h => h.AdapterPosition >= start && h.AdapterPosition < start + count).ToArray())
                    {
                        Bind(holder, holder.AdapterPosition);
                    }
                }

                return;
            }

            Clear();
            if (_adapter == null)
            {
                return;
            }

            for (var position = 0; position < _adapter.ItemCount; position++)
            {
                var viewType = _adapter.GetItemViewType(position);
                var holder = _adapter.OnCreateViewHolder(this, viewType);
                holder.ItemViewType = viewType;
                holder.Owner = this;
                _holders.Add(holder);
                Bind(holder, position);
                AddView(holder.ItemView, holder.ItemView.LayoutParameters ?? GenerateDefaultLayoutParams());
            }
        }

        /// <summary>
        /// With a linear layout manager, measures each item (its layout parameters checked by the
        /// manager, as each layout pass does) in its span, unbounded in the scrolling direction
        /// unless it asks a size, and takes the size of the items in rows; else as a frame.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            if (!(_layoutManager is LinearLayoutManager manager))
            {
                base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
                return;
            }

            // The manager reads the size the parent gives while it measures the items.
            SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
            var vertical = manager.Orientation == LinearLayoutManager.Vertical;
            var spans = (manager as GridLayoutManager)?.SpanCount ?? 1;
            var crossSpec = vertical ? widthMeasureSpec : heightMeasureSpec;
            var crossPadding = vertical ? PaddingLeft + PaddingRight : PaddingTop + PaddingBottom;
            var spanSpec = MeasureSpec.GetMode(crossSpec) == MeasureSpecMode.Unspecified ? crossSpec
                : MeasureSpec.MakeMeasureSpec((MeasureSpec.GetSize(crossSpec) - crossPadding) / spans, spans > 1 ? MeasureSpecMode.Exactly : MeasureSpec.GetMode(crossSpec));
            int main = 0, cross = 0, row = 0;
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (!(child.LayoutParameters is LayoutParams parameters) || !manager.CheckLayoutParams(parameters))
                {
                    child.LayoutParameters = parameters = new LayoutParams(child.LayoutParameters ?? manager.GenerateDefaultLayoutParams());
                }

                var insets = GetItemDecorInsets(child);
                int width = insets.Left + insets.Right + parameters.LeftMargin + parameters.RightMargin, height = insets.Top + insets.Bottom + parameters.TopMargin + parameters.BottomMargin;
                child.Measure(
                    vertical ? GetChildMeasureSpec(spanSpec, width, parameters.Width) : ItemSpec(widthMeasureSpec, PaddingLeft + PaddingRight + width, parameters.Width),
                    vertical ? ItemSpec(heightMeasureSpec, PaddingTop + PaddingBottom + height, parameters.Height) : GetChildMeasureSpec(spanSpec, height, parameters.Height));
                width += child.MeasuredWidth;
                height += child.MeasuredHeight;
                row = Math.Max(row, vertical ? height : width);
                cross = Math.Max(cross, (vertical ? width : height) * Math.Min(spans, ChildCount));
                if (i % spans == spans - 1 || i == ChildCount - 1)
                {
                    main += row;
                    row = 0;
                }
            }

            SetMeasuredDimension(
                ResolveSize(PaddingLeft + PaddingRight + (vertical ? cross : main), widthMeasureSpec),
                ResolveSize(PaddingTop + PaddingBottom + (vertical ? main : cross), heightMeasureSpec));
        }

        /// <summary>
        /// An item's spec in the scrolling direction: the size it asks, the list's when it asks to
        /// match it (and the list is bounded), else unbounded.
        /// </summary>
        private static int ItemSpec(int spec, int padding, int size)
        {
            return size == LayoutParams.WrapContent || (size == LayoutParams.MatchParent && MeasureSpec.GetMode(spec) == MeasureSpecMode.Unspecified)
                ? MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified)
                : GetChildMeasureSpec(spec, padding, size);
        }

        /// <summary>
        /// With a linear layout manager, places the items one after the other in its direction
        /// (a grid's in rows, each item in its span), inside the padding, their margins and the
        /// decorations' offsets, and keeps the scroll within them (fewer items than before
        /// show from as far as they reach); else as a frame.
        /// </summary>
        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            if (!(_layoutManager is LinearLayoutManager manager))
            {
                base.OnLayout(changed, left, top, right, bottom);
                return;
            }

            var vertical = manager.Orientation == LinearLayoutManager.Vertical;
            var spans = (manager as GridLayoutManager)?.SpanCount ?? 1;
            var span = (vertical ? right - left - PaddingLeft - PaddingRight : bottom - top - PaddingTop - PaddingBottom) / spans;
            int main = vertical ? PaddingTop : PaddingLeft, row = 0;
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                var insets = GetItemDecorInsets(child);
                var margins = (MarginLayoutParams)child.LayoutParameters;
                var crossStart = (vertical ? PaddingLeft + insets.Left + margins.LeftMargin : PaddingTop + insets.Top + margins.TopMargin) + i % spans * span;
                var mainStart = main + (vertical ? insets.Top + margins.TopMargin : insets.Left + margins.LeftMargin);
                int childLeft = vertical ? crossStart : mainStart, childTop = vertical ? mainStart : crossStart;
                child.Layout(childLeft, childTop, childLeft + child.MeasuredWidth, childTop + child.MeasuredHeight);
                row = Math.Max(row, vertical
                    ? child.MeasuredHeight + insets.Top + insets.Bottom + margins.TopMargin + margins.BottomMargin
                    : child.MeasuredWidth + insets.Left + insets.Right + margins.LeftMargin + margins.RightMargin);
                if (i % spans == spans - 1)
                {
                    main += row;
                    row = 0;
                }
            }

            var range = Math.Max(0, main + row + (vertical ? PaddingBottom - (bottom - top) : PaddingRight - (right - left)));
            if ((vertical ? ScrollY : ScrollX) > range)
            {
                ScrollTo(vertical ? ScrollX : range, vertical ? range : ScrollY);
            }
        }

        /// <summary>
        /// With a linear layout manager, a finger's drag in its direction scrolls the items; the
        /// list takes a touch down that its rows leave, so the drag after it is its own.
        /// </summary>
        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            if (ev.Action == MotionEventActions.Down)
            {
                _drag = _layoutManager is LinearLayoutManager manager ? new Android.Widget.Drag(manager.Orientation == LinearLayoutManager.Vertical) : null;
            }

            return _drag?.Intercept(this, ev) == true;
        }

        public override bool OnTouchEvent(MotionEvent e) => _drag?.Scroll(this, e) == true || (_drag != null && e.Action == MotionEventActions.Down) || base.OnTouchEvent(e);

        private void Bind(ViewHolder holder, int position)
        {
            holder.Position = position;
            _adapter.OnBindViewHolder(holder, position);
            if (holder.ItemView.LayoutParameters is LayoutParams parameters && _layoutManager != null && !_layoutManager.CheckLayoutParams(parameters))
            {
                holder.ItemView.LayoutParameters = _layoutManager.GenerateDefaultLayoutParams();
            }
        }

        private void Clear()
        {
            foreach (var holder in _holders)
            {
                _adapter?.OnViewRecycled(holder);
                holder.Position = NoPosition;
                holder.Owner = null;
            }

            _holders.Clear();
            RemoveAllViews();
        }

        /// <summary>
        /// One item's view and its place in the adapter.
        /// </summary>
        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new ArgumentNullException(nameof(itemView), "itemView may not be null");
            }

            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public View ItemView { get; }

            public int ItemViewType { get; internal set; }

            /// <summary>
            /// The item's position in the adapter, or NoPosition when the holder shows none.
            /// </summary>
            public int AdapterPosition => Position;

            public int LayoutPosition => Position;

            internal int Position { get; set; } = NoPosition;

            internal RecyclerView Owner { get; set; }

            /// <summary>
            /// The adapter of the recycler view this holder is bound in; null while unbound.
            /// </summary>
            public Adapter BindingAdapter => Owner?.GetAdapter();
        }

        /// <summary>
        /// Makes and binds the view holders of a recycler view, and tells it when the data changes.
        /// </summary>
        public abstract class Adapter : Java.Lang.Object
        {
            private readonly List<RecyclerView> _views = new List<RecyclerView>();

            protected Adapter()
            {
            }

            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            /// <summary>
            /// The kind of view the item needs; the base has one kind, 0.
            /// </summary>
            public virtual int GetItemViewType(int position) => 0;

            /// <summary>
            /// Called when a holder stops showing its item.
            /// </summary>
            public virtual void OnViewRecycled(ViewHolder holder)
            {
                holder.ItemView.ClearFocus();
            }

            public void NotifyDataSetChanged() => ForEachView(view => view.Rebuild());

            public void NotifyItemChanged(int position) => ForEachView(view => view.Rebind(position, 1));

            public void NotifyItemRangeChanged(int positionStart, int itemCount) => ForEachView(view => view.Rebind(positionStart, itemCount));

            public void NotifyItemInserted(int position) => ForEachView(view => view.Rebuild());

            public void NotifyItemRemoved(int position) => ForEachView(view => view.Rebuild());

            public void NotifyItemRangeInserted(int positionStart, int itemCount) => ForEachView(view => view.Rebuild());

            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => ForEachView(view => view.Rebuild());

            public void NotifyItemMoved(int fromPosition, int toPosition) => ForEachView(view => view.Rebuild());

            internal void Attach(RecyclerView view) => _views.Add(view);

            internal void Detach(RecyclerView view) => _views.Remove(view);

            private void ForEachView(Action<RecyclerView> action)
            {
                foreach (var view in _views.ToArray())
                {
                    action(view);
                }
            }
        }

        /// <summary>
        /// Arranges the items of a recycler view.
        /// </summary>
        public abstract class LayoutManager : Java.Lang.Object
        {
            protected LayoutManager()
            {
            }

            protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            protected RecyclerView RecyclerView { get; private set; }

            /// <summary>
            /// The recycler view's size, as measured (while it is measured, the size its parent gives).
            /// </summary>
            public int Width => RecyclerView?.MeasuredWidth ?? 0;

            public int Height => RecyclerView?.MeasuredHeight ?? 0;

            public int PaddingLeft => RecyclerView?.PaddingLeft ?? 0;

            public int PaddingTop => RecyclerView?.PaddingTop ?? 0;

            public int PaddingRight => RecyclerView?.PaddingRight ?? 0;

            public int PaddingBottom => RecyclerView?.PaddingBottom ?? 0;

            public int ChildCount => RecyclerView?.ChildCount ?? 0;

            public int ItemCount => RecyclerView?.GetAdapter()?.ItemCount ?? 0;

            public View GetChildAt(int index) => RecyclerView?.GetChildAt(index);

            public abstract LayoutParams GenerateDefaultLayoutParams();

            /// <summary>
            /// True when the item's layout parameters suit this layout manager.
            /// </summary>
            public virtual bool CheckLayoutParams(LayoutParams lp) => lp != null;

            internal void SetRecyclerView(RecyclerView recyclerView) => RecyclerView = recyclerView;
        }

        public class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }

            public LayoutParams(Context context, IAttributeSet attrs) : base(context, attrs)
            {
            }
        }

        /// <summary>
        /// What a layout or decoration pass knows of the data.
        /// </summary>
        public class State : Java.Lang.Object
        {
            internal State(int itemCount)
            {
                ItemCount = itemCount;
            }

            public int ItemCount { get; }
        }

        /// <summary>
        /// Adds room and drawing around items.
        /// </summary>
        public abstract class ItemDecoration : Java.Lang.Object
        {
            /// <summary>
            /// Draws under the items; the base adds nothing to the canvas, which must be given.
            /// </summary>
            public virtual void OnDraw(Canvas c, RecyclerView parent, State state)
            {
                if (c == null)
                {
                    throw new ArgumentNullException(nameof(c));
                }
            }

            /// <summary>
            /// Draws over the items; the base adds nothing to the canvas, which must be given.
            /// </summary>
            public virtual void OnDrawOver(Canvas c, RecyclerView parent, State state)
            {
                if (c == null)
                {
                    throw new ArgumentNullException(nameof(c));
                }
            }

            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state)
            {
                GetItemOffsets(outRect, parent.GetChildAdapterPosition(view), parent);
            }

            /// <summary>
            /// The room around the item at the position; the base asks for none.
            /// </summary>
            [Obsolete("deprecated")]
            public virtual void GetItemOffsets(Rect outRect, int itemPosition, RecyclerView parent) => outRect.Set(0, 0, 0, 0);
        }

        /// <summary>
        /// Scrolls to a target position.
        /// </summary>
        public abstract class SmoothScroller : Java.Lang.Object
        {
        }
    }

    /// <summary>
    /// Items in one row or column.
    /// </summary>
    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false)
        {
        }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Orientation = orientation;
            ReverseLayout = reverseLayout;
        }

        protected LinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int Orientation { get; set; }

        public bool ReverseLayout { get; set; }

        public override RecyclerView.LayoutParams GenerateDefaultLayoutParams()
        {
            return Orientation == Horizontal
                ? new RecyclerView.LayoutParams(RecyclerView.LayoutParams.WrapContent, RecyclerView.LayoutParams.MatchParent)
                : new RecyclerView.LayoutParams(RecyclerView.LayoutParams.MatchParent, RecyclerView.LayoutParams.WrapContent);
        }

        /// <summary>
        /// The first item fully shown: every item is shown on this host, so the first one.
        /// </summary>
        public int FindFirstCompletelyVisibleItemPosition() => ItemCount > 0 ? 0 : RecyclerView.NoPosition;

        public int FindLastCompletelyVisibleItemPosition() => ItemCount > 0 ? ItemCount - 1 : RecyclerView.NoPosition;
    }

    /// <summary>
    /// Items in a grid of SpanCount columns (or rows).
    /// </summary>
    public class GridLayoutManager : LinearLayoutManager
    {
        private int _spanCount;

        public GridLayoutManager(Context context, int spanCount) : this(context, spanCount, Vertical, false)
        {
        }

        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout)
        {
            SpanCount = spanCount;
        }

        protected GridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int SpanCount
        {
            get => _spanCount;
            set
            {
                if (value < 1)
                {
                    throw new ArgumentException("Span count should be at least 1. Provided " + value);
                }

                _spanCount = value;
            }
        }

        /// <summary>
        /// How many spans each item takes.
        /// </summary>
        public abstract class SpanSizeLookup : Java.Lang.Object
        {
            public abstract int GetSpanSize(int position);
        }

    }

    /// <summary>
    /// Scrolls a linear list to its target position, in the direction the subclass gives.
    /// </summary>
    public abstract class LinearSmoothScroller : RecyclerView.SmoothScroller
    {
        protected LinearSmoothScroller(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        /// <summary>
        /// The direction to scroll in to reach the position.
        /// </summary>
        public abstract PointF ComputeScrollVectorForPosition(int targetPosition);
    }
}
