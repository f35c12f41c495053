// Stand-in for the Android host (Mono.Android): Android.Widget containers — linear, frame and
// relative layouts and scroll views, each making its own layout parameters for its children; a
// linear layout stacks its children, sharing the space left among those with a weight; a scroll
// view measures its one child at its full height and scrolls it, also by a finger's drag.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            if (attrs != null)
            {
                var layout = new LayoutAttributes(context, attrs);
                Orientation = layout.GetString("orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
                Gravity = layout.GetGravity("gravity") ?? Gravity;
            }
        }

        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Orientation Orientation { get; set; } = Orientation.Horizontal;

        public GravityFlags Gravity { get; private set; } = GravityFlags.Top | GravityFlags.Left;

        public void SetGravity(GravityFlags gravity)
        {
            Gravity = gravity;
            RequestLayout();
        }

        /// <summary>
        /// Measures the shown children one after the other along the orientation, each within the
        /// space the ones before left; then the children with a weight share what is left by
        /// their weights (when the spec bounds it).
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var vertical = Orientation == Orientation.Vertical;
            var mainSpec = vertical ? heightMeasureSpec : widthMeasureSpec;
            int used = 0, across = 0;
            var weight = 0f;
            var shown = new List<View>();
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility == ViewStates.Gone)
                {
                    continue;
                }

                shown.Add(child);
                if (child.LayoutParameters is LayoutParams weighted && weighted.Weight > 0 && MeasureSpec.GetMode(mainSpec) != MeasureSpecMode.Unspecified)
                {
                    weight += weighted.Weight;
                    continue;
                }

                MeasureChildWithMargins(child, widthMeasureSpec, vertical ? 0 : used, heightMeasureSpec, vertical ? used : 0);
                used += Along(child, vertical);
                across = Math.Max(across, Along(child, !vertical));
            }

            if (weight > 0)
            {
                var left = Math.Max(0, MeasureSpec.GetSize(mainSpec) - used - (vertical ? PaddingTop + PaddingBottom : PaddingLeft + PaddingRight));
                foreach (var child in shown)
                {
                    if (child.LayoutParameters is LayoutParams weighted && weighted.Weight > 0)
                    {
                        var share = MeasureSpec.MakeMeasureSpec(Math.Max(0, (int)(left * weighted.Weight / weight) - Margins(weighted, vertical)), MeasureSpecMode.Exactly);
                        var crossSpec = GetChildMeasureSpec(vertical ? widthMeasureSpec : heightMeasureSpec, (vertical ? PaddingLeft + PaddingRight : PaddingTop + PaddingBottom) + Margins(weighted, !vertical), vertical ? weighted.Width : weighted.Height);
                        child.Measure(vertical ? crossSpec : share, vertical ? share : crossSpec);
                        used += Along(child, vertical);
                        across = Math.Max(across, Along(child, !vertical));
                    }
                }
            }

            var width = (vertical ? across : used) + PaddingLeft + PaddingRight;
            var height = (vertical ? used : across) + PaddingTop + PaddingBottom;
            SetMeasuredDimension(ResolveSize(Math.Max(width, MinimumWidth), widthMeasureSpec), ResolveSize(Math.Max(height, MinimumHeight), heightMeasureSpec));
        }

        /// <summary>
        /// Places the shown children one after the other along the orientation, at their
        /// measured sizes, inside the padding and their margins.
        /// </summary>
        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            var vertical = Orientation == Orientation.Vertical;
            var next = vertical ? PaddingTop : PaddingLeft;
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility == ViewStates.Gone)
                {
                    continue;
                }

                var margins = child.LayoutParameters as MarginLayoutParams;
                var childLeft = (vertical ? PaddingLeft : next) + (margins?.LeftMargin ?? 0);
                var childTop = (vertical ? next : PaddingTop) + (margins?.TopMargin ?? 0);
                child.Layout(childLeft, childTop, childLeft + child.MeasuredWidth, childTop + child.MeasuredHeight);
                next += Along(child, vertical);
            }
        }

        /// <summary>
        /// The child's measured size with its margins, down (vertical) or across.
        /// </summary>
        private static int Along(View child, bool vertical)
        {
            var margins = child.LayoutParameters as MarginLayoutParams;
            return vertical ? child.MeasuredHeight + Margins(margins, true) : child.MeasuredWidth + Margins(margins, false);
        }

        private static int Margins(MarginLayoutParams margins, bool vertical)
        {
            return margins == null ? 0 : vertical ? margins.TopMargin + margins.BottomMargin : margins.LeftMargin + margins.RightMargin;
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams()
        {
            return Orientation == Orientation.Horizontal
                ? new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent)
                : new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
        }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, float weight) : base(width, height)
            {
                Weight = weight;
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
                if (source is LayoutParams linear)
                {
                    Weight = linear.Weight;
                    Gravity = linear.Gravity;
                }
            }

            public LayoutParams(Context context, IAttributeSet attrs) : base(context, attrs)
            {
                var layout = new LayoutAttributes(context, attrs);
                Weight = layout.GetFloat("layout_weight", 0f);
                Gravity = layout.GetGravity("layout_gravity") ?? Gravity;
            }

            public float Weight { get; set; }

            public GravityFlags Gravity { get; set; } = GravityFlags.NoGravity;
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height)
            {
                Gravity = gravity;
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
                if (source is LayoutParams frame)
                {
                    Gravity = frame.Gravity;
                }
            }

            public LayoutParams(Context context, IAttributeSet attrs) : base(context, attrs)
            {
                Gravity = new LayoutAttributes(context, attrs).GetGravity("layout_gravity") ?? Gravity;
            }

            public GravityFlags Gravity { get; set; } = GravityFlags.NoGravity;
        }
    }

    public enum LayoutRules
    {
        LeftOf = 0,
        RightOf = 1,
        Above = 2,
        Below = 3,
        AlignParentLeft = 9,
        AlignParentTop = 10,
        AlignParentRight = 11,
        AlignParentBottom = 12,
        CenterInParent = 13,
        CenterHorizontal = 14,
        CenterVertical = 15,
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public new class LayoutParams : MarginLayoutParams
        {
            private readonly Dictionary<LayoutRules, int> _rules = new Dictionary<LayoutRules, int>();

            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(Context context, IAttributeSet attrs) : base(context, attrs)
            {
            }

            /// <summary>
            /// The rules and their anchors (-1 for a rule about the parent).
            /// </summary>
            public IReadOnlyDictionary<LayoutRules, int> Rules => _rules;

            public void AddRule(LayoutRules verb) => _rules[verb] = -1;

            public void AddRule(LayoutRules verb, int subject) => _rules[verb] = subject;

        }
    }

    /// <summary>
    /// A frame whose one child can be taller than the frame: the child is measured at its own
    /// full height, and scrolled up to its end.
    /// </summary>
    public class ScrollView : FrameLayout
    {
        private readonly Drag _drag = new Drag(true);

        public ScrollView(Context context) : base(context)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            if (ChildCount > 0)
            {
                throw new Java.Lang.RuntimeException("ScrollView can host only one direct child");
            }

            base.AddView(child, index, @params);
        }

        protected override void MeasureChildWithMargins(View child, int parentWidthMeasureSpec, int widthUsed, int parentHeightMeasureSpec, int heightUsed)
        {
            base.MeasureChildWithMargins(child, parentWidthMeasureSpec, widthUsed, MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified), heightUsed);
        }

        public override void ScrollTo(int x, int y)
        {
            base.ScrollTo(0, ScrollRange(this, y));
        }

        /// <summary>
        /// A finger's drag up or down, past the touch slop, scrolls the child; the view takes a
        /// touch down that its children leave, so the drag after it is its own.
        /// </summary>
        public override bool OnInterceptTouchEvent(MotionEvent ev) => _drag.Intercept(this, ev);

        public override bool OnTouchEvent(MotionEvent e) => _drag.Scroll(this, e) || e.Action == MotionEventActions.Down || base.OnTouchEvent(e);

        /// <summary>
        /// The scroll position y, kept between the top and where the one child's end shows.
        /// </summary>
        internal static int ScrollRange(ViewGroup scroll, int y)
        {
            var content = scroll.GetChildAt(0)?.Height ?? 0;
            return Math.Max(0, Math.Min(y, content - (scroll.Height - scroll.PaddingTop - scroll.PaddingBottom)));
        }
    }

    /// <summary>
    /// A finger's drag along one axis of a view group whose content is longer than the group on
    /// that axis (scroll views, lists, pagers): once the finger has moved past the touch slop
    /// (8dp) from where it went down, the group intercepts the touch, so its children get no more
    /// of it (no click at its end), and scrolls its content by the finger's movement, kept
    /// within the content, until the next touch down.
    /// </summary>
    internal sealed class Drag
    {
        private readonly bool _vertical;
        private float _down;
        private float _last;
        private bool _dragging;

        internal Drag(bool vertical)
        {
            _vertical = vertical;
        }

        /// <summary>
        /// Follows the touch as it passes the group; true once the drag is the group's.
        /// </summary>
        internal bool Intercept(ViewGroup group, MotionEvent e)
        {
            var at = _vertical ? e.GetY() : e.GetX();
            if (e.Action == MotionEventActions.Down)
            {
                _down = _last = at;
                _dragging = false;
            }
            else if (!_dragging && e.Action == MotionEventActions.Move && Math.Abs(at - _down) > 8 * group.Resources.DisplayMetrics.Density && Range(group) > 0)
            {
                _dragging = true;
                _last = at;
            }

            return _dragging;
        }

        /// <summary>
        /// While the drag is the group's, scrolls its content by the finger's movement since the
        /// last event, and takes the event.
        /// </summary>
        internal bool Scroll(ViewGroup group, MotionEvent e)
        {
            if (!_dragging)
            {
                return false;
            }

            var at = _vertical ? e.GetY() : e.GetX();
            var to = Math.Max(0, Math.Min(Range(group), (int)((_vertical ? group.ScrollY : group.ScrollX) + _last - at)));
            _last = at;
            group.ScrollTo(_vertical ? group.ScrollX : to, _vertical ? to : group.ScrollY);
            return true;
        }

        /// <summary>
        /// How far the content, to the far end of its farthest child and the padding, reaches
        /// past the group's end.
        /// </summary>
        private int Range(ViewGroup group)
        {
            var end = 0;
            for (var i = 0; i < group.ChildCount; i++)
            {
                end = Math.Max(end, _vertical ? group.GetChildAt(i).Bottom : group.GetChildAt(i).Right);
            }

            return _vertical ? end + group.PaddingBottom - group.Height : end + group.PaddingRight - group.Width;
        }
    }
}
