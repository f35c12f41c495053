// Stand-in for the Android host (Mono.Android): Android.Views.ViewGroup — a view that holds child
// views in order, each with the layout parameters it was added with; measured and laid out, it
// places its children as a frame does, each where its gravity puts it (containers that stack or
// page theirs place them so). A touch down goes to the child under it, and the rest of the
// finger's gesture to the child that took it, unless the group intercepts them.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        FillHorizontal = 7,
        CenterVertical = 16,
        Top = 48,
        Bottom = 80,
        FillVertical = 112,
        Center = 17,
        Fill = 119,
        Start = 8388611,
        End = 8388613,
    }

    public abstract class ViewGroup : View, IViewParent
    {
        private readonly List<View> _children = new List<View>();
        private View _touchTarget;

        protected ViewGroup(Context context) : base(context)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            if (attrs != null && new LayoutAttributes(context, attrs).GetBoolean("animateLayoutChanges", false))
            {
                LayoutTransition = new global::Android.Animation.LayoutTransition();
            }
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int ChildCount => _children.Count;

        /// <summary>
        /// The animated layout changes; set by android:animateLayoutChanges="true", else null.
        /// </summary>
        public global::Android.Animation.LayoutTransition LayoutTransition { get; set; }

        /// <summary>
        /// Set by RequestDisallowInterceptTouchEvent: the group lets touches through to the child.
        /// </summary>
        public bool DisallowIntercept { get; private set; }

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            var parameters = child.LayoutParameters ?? GenerateDefaultLayoutParams();
            AddView(child, index, parameters);
        }

        public virtual void AddView(View child, int width, int height) => AddView(child, -1, GenerateDefaultLayoutParams(width, height));

        public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);

        /// <summary>
        /// Adds the child at the index (-1 for the end); a view can have one parent only.
        /// </summary>
        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child == null)
            {
                throw new ArgumentNullException(nameof(child), "Cannot add a null child view to a ViewGroup");
            }

            if (child.Parent != null)
            {
                throw new Java.Lang.RuntimeException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }

            child.LayoutParameters = @params ?? GenerateDefaultLayoutParams();
            if (index < 0 || index > _children.Count)
            {
                _children.Add(child);
            }
            else
            {
                _children.Insert(index, child);
            }

            child.Parent = this;
            RequestLayout();
        }

        public virtual void RemoveView(View view)
        {
            if (_children.Remove(view))
            {
                view.Parent = null;
                RequestLayout();
            }
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in _children)
            {
                child.Parent = null;
            }

            _children.Clear();
            RequestLayout();
        }

        /// <summary>
        /// Moves the child to the end of the order, so it is drawn above its siblings.
        /// </summary>
        public virtual void BringChildToFront(View child)
        {
            if (_children.Remove(child))
            {
                _children.Add(child);
                RequestLayout();
            }
        }

        /// <summary>
        /// Adds a child without a layout request, as renderers attach their native view.
        /// </summary>
        protected virtual void AttachViewToParent(View child, int index, LayoutParams @params)
        {
            child.LayoutParameters = @params;
            if (index < 0 || index > _children.Count)
            {
                _children.Add(child);
            }
            else
            {
                _children.Insert(index, child);
            }

            child.Parent = this;
        }

        public void RequestDisallowInterceptTouchEvent(bool disallowIntercept)
        {
            DisallowIntercept = disallowIntercept;
            Parent?.RequestDisallowInterceptTouchEvent(disallowIntercept);
        }

        /// <summary>
        /// True to take a touch away from the children; the base lets them have it.
        /// </summary>
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        /// <summary>
        /// Hands a finger's touch down to the last child under its point (in the content, as
        /// scrolled) that takes it, and the rest of the gesture, to its up, to that child wherever
        /// the finger goes, as Android does; unless the group intercepts the touch: the child then
        /// gets a cancel and the group the gesture. A finger going down lets the group intercept
        /// again.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
            {
                DisallowIntercept = false;
                _touchTarget = null;
            }

            var intercepted = !DisallowIntercept && OnInterceptTouchEvent(e);
            var target = _touchTarget;
            if (intercepted || e.Action == MotionEventActions.Up || e.Action == MotionEventActions.Cancel)
            {
                _touchTarget = null;
            }

            if (target != null)
            {
                var local = e.Offset(ScrollX - target.Left, ScrollY - target.Top);
                if (!intercepted)
                {
                    return target.DispatchTouchEvent(local);
                }

                target.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Cancel, local.GetX(), local.GetY(), 0));
            }
            else if (!intercepted && e.Action == MotionEventActions.Down)
            {
                float x = e.GetX() + ScrollX, y = e.GetY() + ScrollY;
                for (var i = _children.Count - 1; i >= 0; i--)
                {
                    var child = _children[i];
                    if (child.Visibility == ViewStates.Visible && x >= child.Left && x < child.Right && y >= child.Top && y < child.Bottom)
                    {
                        var local = e.Offset(ScrollX - child.Left, ScrollY - child.Top);
                        if (child.DispatchTouchEvent(local))
                        {
                            _touchTarget = child;
                            return true;
                        }
                    }
                }
            }

            return base.DispatchTouchEvent(e);
        }

        public override View FindFocus()
        {
            if (IsFocused)
            {
                return this;
            }

            foreach (var child in _children)
            {
                var focused = child.FindFocus();
                if (focused != null)
                {
                    return focused;
                }
            }

            return null;
        }

        internal override View FindViewTraversal(int id)
        {
            if (Id == id)
            {
                return this;
            }

            foreach (var child in _children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// Measures each shown child within the spec (less the padding and the child's margins)
        /// and takes the size of the largest, as a frame does.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int width = 0, height = 0;
            foreach (var child in _children)
            {
                if (child.Visibility == ViewStates.Gone)
                {
                    continue;
                }

                MeasureChildWithMargins(child, widthMeasureSpec, 0, heightMeasureSpec, 0);
                var margins = child.LayoutParameters as MarginLayoutParams;
                width = Math.Max(width, child.MeasuredWidth + (margins?.LeftMargin ?? 0) + (margins?.RightMargin ?? 0));
                height = Math.Max(height, child.MeasuredHeight + (margins?.TopMargin ?? 0) + (margins?.BottomMargin ?? 0));
            }

            SetMeasuredDimension(
                ResolveSize(Math.Max(width + PaddingLeft + PaddingRight, MinimumWidth), widthMeasureSpec),
                ResolveSize(Math.Max(height + PaddingTop + PaddingBottom, MinimumHeight), heightMeasureSpec));
        }

        /// <summary>
        /// Measures the child with the size its layout parameters ask, within the spec less the
        /// padding, its margins and the space already used.
        /// </summary>
        protected virtual void MeasureChildWithMargins(View child, int parentWidthMeasureSpec, int widthUsed, int parentHeightMeasureSpec, int heightUsed)
        {
            var parameters = child.LayoutParameters ?? GenerateDefaultLayoutParams();
            var margins = parameters as MarginLayoutParams;
            child.Measure(
                GetChildMeasureSpec(parentWidthMeasureSpec, PaddingLeft + PaddingRight + (margins?.LeftMargin ?? 0) + (margins?.RightMargin ?? 0) + widthUsed, parameters.Width),
                GetChildMeasureSpec(parentHeightMeasureSpec, PaddingTop + PaddingBottom + (margins?.TopMargin ?? 0) + (margins?.BottomMargin ?? 0) + heightUsed, parameters.Height));
        }

        /// <summary>
        /// Places each shown child at its measured size inside the padding and its margins, where
        /// its gravity (a frame's layout_gravity) puts it: left, right or centred across, top,
        /// bottom or centred down; the top left corner by default.
        /// </summary>
        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            base.OnLayout(changed, left, top, right, bottom);
            foreach (var child in _children.ToArray())
            {
                if (child.Visibility != ViewStates.Gone)
                {
                    var margins = child.LayoutParameters as MarginLayoutParams;
                    var gravity = (int)((child.LayoutParameters as Android.Widget.FrameLayout.LayoutParams)?.Gravity ?? GravityFlags.NoGravity);
                    var childLeft = Place(gravity & 7, PaddingLeft, right - left - PaddingRight, child.MeasuredWidth, margins?.LeftMargin ?? 0, margins?.RightMargin ?? 0);
                    var childTop = Place(gravity >> 4 & 7, PaddingTop, bottom - top - PaddingBottom, child.MeasuredHeight, margins?.TopMargin ?? 0, margins?.BottomMargin ?? 0);
                    child.Layout(childLeft, childTop, childLeft + child.MeasuredWidth, childTop + child.MeasuredHeight);
                }
            }
        }

        /// <summary>
        /// Where a child of the size starts between start and end on one axis, by its gravity's
        /// bits for that axis (1 centred, 5 at the end, else at the start), as Android's frame
        /// places it.
        /// </summary>
        private static int Place(int gravity, int start, int end, int size, int startMargin, int endMargin)
        {
            return gravity == 1 ? start + (end - start - size) / 2 + startMargin - endMargin
                : gravity == 5 ? end - size - endMargin
                : start + startMargin;
        }

        internal void DrawChildren(Canvas canvas)
        {
            foreach (var child in _children.ToArray())
            {
                if (child.Visibility == ViewStates.Visible)
                {
                    child.Draw(canvas);
                }
            }
        }

        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        private LayoutParams GenerateDefaultLayoutParams(int width, int height)
        {
            var parameters = GenerateDefaultLayoutParams();
            parameters.Width = width;
            parameters.Height = height;
            return parameters;
        }

        /// <summary>
        /// The layout parameters a child's layout attributes give (layout_width, layout_height,
        /// margins); containers add their own.
        /// </summary>
        public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new MarginLayoutParams(Context, attrs);

        /// <summary>
        /// The measure spec for a child of the given layout size under this spec, as Android works
        /// it out.
        /// </summary>
        public static int GetChildMeasureSpec(int spec, int padding, int childDimension)
        {
            var specMode = MeasureSpec.GetMode(spec);
            var size = Math.Max(0, MeasureSpec.GetSize(spec) - padding);
            if (specMode != MeasureSpecMode.Exactly && specMode != MeasureSpecMode.AtMost && specMode != MeasureSpecMode.Unspecified)
            {
                // A spec of no mode Android knows (such as -1) leaves the child unbounded.
                return MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
            }

            if (childDimension >= 0)
            {
                return MeasureSpec.MakeMeasureSpec(childDimension, MeasureSpecMode.Exactly);
            }

            if (childDimension == LayoutParams.MatchParent)
            {
                return specMode == MeasureSpecMode.Unspecified
                    ? MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified)
                    : MeasureSpec.MakeMeasureSpec(size, specMode);
            }

            return specMode == MeasureSpecMode.Unspecified
                ? MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified)
                : MeasureSpec.MakeMeasureSpec(size, MeasureSpecMode.AtMost);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var child in _children.ToArray())
                {
                    child.Parent = null;
                }

                _children.Clear();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// How big a child wants to be in its parent: a size in pixels, MatchParent or WrapContent.
        /// </summary>
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(LayoutParams source) : this(source.Width, source.Height)
            {
            }

            public LayoutParams(Context context, IAttributeSet attrs)
            {
                var layout = new LayoutAttributes(context, attrs);
                Width = layout.GetLayoutSize("layout_width", WrapContent);
                Height = layout.GetLayoutSize("layout_height", WrapContent);
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        /// <summary>
        /// Layout parameters with margins.
        /// </summary>
        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams margins)
                {
                    SetMargins(margins.LeftMargin, margins.TopMargin, margins.RightMargin, margins.BottomMargin);
                }
            }

            public MarginLayoutParams(Context context, IAttributeSet attrs) : base(context, attrs)
            {
                var layout = new LayoutAttributes(context, attrs);
                var margin = layout.GetDimensionPixels("layout_margin", 0);
                LeftMargin = layout.GetDimensionPixels("layout_marginLeft", layout.GetDimensionPixels("layout_marginStart", layout.GetDimensionPixels("layout_marginHorizontal", margin)));
                RightMargin = layout.GetDimensionPixels("layout_marginRight", layout.GetDimensionPixels("layout_marginEnd", layout.GetDimensionPixels("layout_marginHorizontal", margin)));
                TopMargin = layout.GetDimensionPixels("layout_marginTop", layout.GetDimensionPixels("layout_marginVertical", margin));
                BottomMargin = layout.GetDimensionPixels("layout_marginBottom", layout.GetDimensionPixels("layout_marginVertical", margin));
            }

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }
}
