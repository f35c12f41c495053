// Stand-in for the Android host (Mono.Android): Android.Views.View — a view keeps its id, text-free
// state (visibility, enabled, alpha, padding, scroll position, background, layout parameters), its
// listeners and its place in the tree. Sizes stay 0 until Measure/Layout are called: the window
// manager calls them on a view tree it shows, and again, posted once to the main looper, after a
// layout request (or a change of visibility) in that tree. Draw only draws into a canvas a caller
// passes.
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 1073741824,
        AtMost = int.MinValue,
    }

    public enum LayerType
    {
        None = 0,
        Software = 1,
        Hardware = 2,
    }

    public enum TextAlignment
    {
        Inherit = 0,
        Gravity = 1,
        TextStart = 2,
        TextEnd = 3,
        Center = 4,
        ViewStart = 5,
        ViewEnd = 6,
    }

    [Flags]
    public enum SystemUiFlags
    {
        Visible = 0,
        LowProfile = 1,
        HideNavigation = 2,
        Fullscreen = 4,
        LayoutStable = 256,
        LayoutHideNavigation = 512,
        LayoutFullscreen = 1024,
        Immersive = 2048,
        ImmersiveSticky = 4096,
    }

    [Flags]
    public enum StatusBarVisibility
    {
        Visible = 0,
        Hidden = 1,
    }

    public interface IViewParent
    {
        IViewParent Parent { get; }

        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;

        private static int _nextGeneratedId = 1;

        /// <summary>
        /// A new id for a view made in code, unused by the app's resources (which are 0x7F......).
        /// </summary>
        public static int GenerateViewId() => System.Threading.Interlocked.Increment(ref _nextGeneratedId) - 1;

        private ViewStates _visibility = ViewStates.Visible;
        private bool _enabled = true;
        private ViewGroup.LayoutParams _layoutParameters;
        private Drawable _background;
        private IOnSystemUiVisibilityChangeListener _systemUiListener;
        private StatusBarVisibility _systemUiVisibility;
        private ViewTreeObserver _viewTreeObserver;
        private ViewPropertyAnimator _animator;
        private bool _focused;
        private (int Width, int Height)? _window;
        private bool _traversalPosted;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context)
        {
            if (attrs != null)
            {
                ApplyViewAttributes(new LayoutAttributes(context, attrs));
            }
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context { get; }

        public Resources Resources => Context.Resources;

        public int Id { get; set; } = NoId;

        public virtual ViewStates Visibility
        {
            get => _visibility;
            set
            {
                if (_visibility != value)
                {
                    _visibility = value;
                    RequestLayout();
                }
            }
        }

        public virtual bool Enabled
        {
            get => _enabled;
            set => _enabled = value;
        }

        public bool Clickable { get; set; }

        public bool Focusable { get; set; }

        public float Alpha { get; set; } = 1f;

        public float Elevation { get; set; }

        public float TranslationY { get; set; }

        public float Rotation { get; set; }

        public bool ClipToOutline { get; set; }

        public bool NestedScrollingEnabled { get; set; }

        public bool HorizontalScrollBarEnabled { get; set; } = true;

        public bool VerticalScrollBarEnabled { get; set; } = true;

        public string TooltipText { get; set; }

        public ViewOutlineProvider OutlineProvider { get; set; }

        public Animations.Animation Animation { get; private set; }

        public Drawable Foreground { get; set; }

        public GravityFlags ForegroundGravity { get; set; } = GravityFlags.Fill;

        public global::Android.Animation.StateListAnimator StateListAnimator { get; set; }

        public LayerType LayerType { get; private set; }

        public virtual Drawable Background
        {
            get => _background;
            set => _background = value;
        }

        public ViewGroup.LayoutParams LayoutParameters
        {
            get => _layoutParameters;
            set
            {
                _layoutParameters = value;
                RequestLayout();
            }
        }

        public IViewParent Parent { get; internal set; }

        /// <summary>
        /// The topmost view of the tree this view is in.
        /// </summary>
        public View RootView
        {
            get
            {
                var view = this;
                while (view.Parent is View parent)
                {
                    view = parent;
                }

                return view;
            }
        }

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        public int Left { get; private set; }

        public int Top { get; private set; }

        public int Right { get; private set; }

        public int Bottom { get; private set; }

        public int Width => Right - Left;

        public int Height => Bottom - Top;

        /// <summary>
        /// How far the view's content is scrolled (ScrollTo): its children are shown and touched
        /// that far left and up.
        /// </summary>
        public int ScrollX { get; private set; }

        public int ScrollY { get; private set; }

        public int MeasuredWidth { get; private set; }

        public int MeasuredHeight { get; private set; }

        public int MinimumWidth { get; private set; }

        public int MinimumHeight { get; private set; }

        /// <summary>
        /// True from Invalidate until the view is drawn.
        /// </summary>
        public bool IsDirty { get; private set; }

        /// <summary>
        /// True from RequestLayout until the view is laid out.
        /// </summary>
        public bool IsLayoutRequested { get; private set; }

        public bool IsFocused => _focused;

        public bool HasFocus => FindFocus() != null;

        public bool WillNotDraw { get; private set; }

        public StatusBarVisibility SystemUiVisibility
        {
            get => _systemUiVisibility;
            set
            {
                var changed = _systemUiVisibility != value;
                _systemUiVisibility = value;
                if (changed)
                {
                    _systemUiListener?.OnSystemUiVisibilityChange(value);
                }
            }
        }

        public WindowInsets RootWindowInsets => WindowInsets.OfDisplay(Resources.DisplayMetrics);

        public ViewTreeObserver ViewTreeObserver => _viewTreeObserver ??= new ViewTreeObserver();

        public event EventHandler Click;

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public event EventHandler<LayoutChangeEventArgs> LayoutChange;

        public event EventHandler<TouchEventArgs> Touch;

        public float GetY() => Top + TranslationY;

        public void SetY(float y) => TranslationY = y - Top;

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
            RequestLayout();
        }

        public void SetMinimumWidth(int minWidth) => MinimumWidth = minWidth;

        public void SetMinimumHeight(int minHeight) => MinimumHeight = minHeight;

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        public void SetBackgroundResource(int resid) => Background = resid == 0 ? null : Context.GetDrawable(resid);

        public void SetBackground(Drawable background) => Background = background;

        public void SetLayerType(LayerType layerType, Paint paint) => LayerType = layerType;

        public void SetWillNotDraw(bool willNotDraw) => WillNotDraw = willNotDraw;

        public void SetOnSystemUiVisibilityChangeListener(IOnSystemUiVisibilityChangeListener listener) => _systemUiListener = listener;

        public bool HasOnClickListeners => Click != null;

        /// <summary>
        /// Calls the Click handlers, as a tap on the view does; false when the view has none.
        /// </summary>
        public virtual bool PerformClick()
        {
            if (!HasOnClickListeners)
            {
                return false;
            }

            Click?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Hands a touch to the Touch handlers, then to OnTouchEvent.
        /// </summary>
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (Touch != null)
            {
                var args = new TouchEventArgs(true, e);
                Touch(this, args);
                if (args.Handled)
                {
                    return true;
                }
            }

            return OnTouchEvent(e);
        }

        /// <summary>
        /// A finished tap (Up) on an enabled, clickable view performs a click.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (!Enabled || !(Clickable || HasOnClickListeners))
            {
                return false;
            }

            if (e.Action == MotionEventActions.Up)
            {
                PerformClick();
            }

            return true;
        }

        public bool RequestFocus()
        {
            if (!Focusable || Visibility != ViewStates.Visible || !Enabled)
            {
                return false;
            }

            var current = RootView.FindFocus();
            if (current == this)
            {
                return true;
            }

            current?.SetFocused(false);
            SetFocused(true);
            return true;
        }

        public void ClearFocus()
        {
            if (_focused)
            {
                SetFocused(false);
            }
        }

        /// <summary>
        /// The focused view in this view's subtree, or null.
        /// </summary>
        public virtual View FindFocus() => _focused ? this : null;

        private void SetFocused(bool focused)
        {
            _focused = focused;
            OnFocusChanged(focused);
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true, focused));
        }

        protected virtual void OnFocusChanged(bool gainFocus)
        {
            Invalidate();
        }

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        /// <summary>
        /// This view or the first view below it with the id, or null.
        /// </summary>
        public View FindViewById(int id) => id == NoId ? null : FindViewTraversal(id);

        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);

        public void Invalidate() => IsDirty = true;

        public virtual void ScrollTo(int x, int y)
        {
            ScrollX = x;
            ScrollY = y;
            Invalidate();
        }

        /// <summary>
        /// Marks the view and its parents; at the root of a window, a new measure and layout of
        /// the tree is posted to the main looper, once for the requests made until it runs.
        /// </summary>
        public virtual void RequestLayout()
        {
            IsLayoutRequested = true;
            if (Parent is View parent)
            {
                if (!parent.IsLayoutRequested)
                {
                    parent.RequestLayout();
                }
            }
            else if (_window != null && !_traversalPosted)
            {
                _traversalPosted = true;
                new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(Traverse);
            }
        }

        /// <summary>
        /// Makes the view the root of a window of that size (null: none), as the window manager
        /// adds or removes it, and lays it out there.
        /// </summary>
        internal void SetWindow((int Width, int Height)? size)
        {
            _window = size;
            Traverse();
        }

        /// <summary>
        /// Measures the tree to its window's size and lays it out there, while it is a window's root.
        /// </summary>
        private void Traverse()
        {
            _traversalPosted = false;
            if (_window is { } size && Parent == null)
            {
                Measure(MeasureSpec.MakeMeasureSpec(size.Width, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(size.Height, MeasureSpecMode.Exactly));
                Layout(0, 0, MeasuredWidth, MeasuredHeight);
            }
        }

        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);

        /// <summary>
        /// Takes the size the parent fixes (exactly or at most), else the minimum size.
        /// </summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            SetMeasuredDimension(GetDefaultSize(MinimumWidth, widthMeasureSpec), GetDefaultSize(MinimumHeight, heightMeasureSpec));
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            MeasuredWidth = measuredWidth;
            MeasuredHeight = measuredHeight;
        }

        public static int GetDefaultSize(int size, int measureSpec)
        {
            return MeasureSpec.GetMode(measureSpec) == MeasureSpecMode.Unspecified ? size : MeasureSpec.GetSize(measureSpec);
        }

        /// <summary>
        /// The size a view wants, within the spec: the spec's size when exact, at most that size
        /// when bounded, else the size wanted.
        /// </summary>
        public static int ResolveSize(int size, int measureSpec)
        {
            switch (MeasureSpec.GetMode(measureSpec))
            {
                case MeasureSpecMode.Exactly:
                    return MeasureSpec.GetSize(measureSpec);
                case MeasureSpecMode.AtMost:
                    return Math.Min(size, MeasureSpec.GetSize(measureSpec));
                default:
                    return size;
            }
        }

        /// <summary>
        /// Places the view in its parent; raises LayoutChange and OnLayout.
        /// </summary>
        public void Layout(int l, int t, int r, int b)
        {
            int oldLeft = Left, oldTop = Top, oldRight = Right, oldBottom = Bottom;
            var changed = l != Left || t != Top || r != Right || b != Bottom;
            Left = l;
            Top = t;
            Right = r;
            Bottom = b;
            OnLayout(changed, l, t, r, b);
            IsLayoutRequested = false;
            if (changed)
            {
                LayoutChange?.Invoke(this, new LayoutChangeEventArgs(l, t, r, b, oldLeft, oldTop, oldRight, oldBottom));
            }
        }

        /// <summary>
        /// Places the children; the base marks the layout done.
        /// </summary>
        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            IsLayoutRequested = false;
        }

        public void GetDrawingRect(Rect outRect) => outRect.Set(0, 0, Width, Height);

        /// <summary>
        /// The part of the screen the window shows: the whole display of this host.
        /// </summary>
        public void GetWindowVisibleDisplayFrame(Rect outRect)
        {
            var metrics = Resources.DisplayMetrics;
            outRect.Set(0, 0, metrics.WidthPixels, metrics.HeightPixels);
        }

        /// <summary>
        /// Draws the background, the view (OnDraw) and its children into the canvas.
        /// </summary>
        public virtual void Draw(Canvas canvas)
        {
            if (_background != null)
            {
                _background.SetBounds(0, 0, Width, Height);
                _background.Draw(canvas);
            }

            OnDraw(canvas);
            (this as ViewGroup)?.DrawChildren(canvas);
            if (Foreground != null)
            {
                Foreground.SetBounds(0, 0, Width, Height);
                Foreground.Draw(canvas);
            }
        }

        /// <summary>
        /// Draws the view's own content; the base marks the view drawn.
        /// </summary>
        protected virtual void OnDraw(Canvas canvas)
        {
            IsDirty = false;
        }

        public ViewPropertyAnimator Animate() => _animator ??= new ViewPropertyAnimator(this);

        /// <summary>
        /// Runs the animation; it ends after its duration.
        /// </summary>
        public void StartAnimation(Animations.Animation animation)
        {
            Animation = animation;
            animation.Start();
        }

        /// <summary>
        /// Reads the attributes every view takes from a layout.
        /// </summary>
        private void ApplyViewAttributes(LayoutAttributes attrs)
        {
            var id = attrs.GetId("id");
            if (id != 0)
            {
                Id = id;
            }

            switch (attrs.GetString("visibility"))
            {
                case "invisible":
                    _visibility = ViewStates.Invisible;
                    break;
                case "gone":
                    _visibility = ViewStates.Gone;
                    break;
            }

            _enabled = attrs.GetBoolean("enabled", true);
            Clickable = attrs.GetBoolean("clickable", Clickable);
            Focusable = attrs.GetBoolean("focusable", Focusable);
            Alpha = attrs.GetFloat("alpha", 1f);
            Elevation = attrs.GetDimension("elevation", 0f);
            var background = attrs.GetDrawable("background");
            if (background != null)
            {
                _background = background;
            }

            var padding = attrs.GetDimensionPixels("padding", 0);
            PaddingLeft = attrs.GetDimensionPixels("paddingLeft", attrs.GetDimensionPixels("paddingStart", attrs.GetDimensionPixels("paddingHorizontal", padding)));
            PaddingRight = attrs.GetDimensionPixels("paddingRight", attrs.GetDimensionPixels("paddingEnd", attrs.GetDimensionPixels("paddingHorizontal", padding)));
            PaddingTop = attrs.GetDimensionPixels("paddingTop", attrs.GetDimensionPixels("paddingVertical", padding));
            PaddingBottom = attrs.GetDimensionPixels("paddingBottom", attrs.GetDimensionPixels("paddingVertical", padding));
            MinimumWidth = attrs.GetDimensionPixels("minWidth", 0);
            MinimumHeight = attrs.GetDimensionPixels("minHeight", 0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Click = null;
                FocusChange = null;
                LayoutChange = null;
                Touch = null;
            }

            base.Dispose(disposing);
        }

        public interface IOnSystemUiVisibilityChangeListener
        {
            void OnSystemUiVisibilityChange(StatusBarVisibility visibility);
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool handled, bool hasFocus)
            {
                Handled = handled;
                HasFocus = hasFocus;
            }

            public bool Handled { get; set; }

            public bool HasFocus { get; }
        }

        public class LayoutChangeEventArgs : EventArgs
        {
            public LayoutChangeEventArgs(int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
            {
                Left = left;
                Top = top;
                Right = right;
                Bottom = bottom;
                OldLeft = oldLeft;
                OldTop = oldTop;
                OldRight = oldRight;
                OldBottom = oldBottom;
            }

            public int Left { get; }

            public int Top { get; }

            public int Right { get; }

            public int Bottom { get; }

            public int OldLeft { get; }

            public int OldTop { get; }

            public int OldRight { get; }

            public int OldBottom { get; }
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }

            public MotionEvent Event { get; }
        }

        /// <summary>
        /// A size and mode packed in one int, as a parent tells a child how big it may be.
        /// </summary>
        public static class MeasureSpec
        {
            private const int ModeMask = 0x3 << 30;

            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & ~ModeMask) | ((int)mode & ModeMask);

            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & ModeMask);

            public static int GetSize(int measureSpec) => measureSpec & ~ModeMask;
        }
    }

    /// <summary>
    /// Gives a view its outline.
    /// </summary>
    public abstract class ViewOutlineProvider : Java.Lang.Object
    {
        public abstract void GetOutline(View view, Outline outline);
    }

    /// <summary>
    /// Tells listeners about layout passes of a view tree.
    /// </summary>
    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        public event EventHandler GlobalLayout;

        /// <summary>
        /// Raises GlobalLayout, as a finished layout pass does.
        /// </summary>
        public void DispatchOnGlobalLayout() => GlobalLayout?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Animates a view's properties; the host has no frames, so each property takes its end
    /// value at once.
    /// </summary>
    public sealed class ViewPropertyAnimator : Java.Lang.Object
    {
        private readonly View _view;

        internal ViewPropertyAnimator(View view)
        {
            _view = view;
        }

        public ViewPropertyAnimator Alpha(float value)
        {
            _view.Alpha = value;
            return this;
        }

        public ViewPropertyAnimator TranslationY(float value)
        {
            _view.TranslationY = value;
            return this;
        }

        public ViewPropertyAnimator Y(float value)
        {
            _view.SetY(value);
            return this;
        }

        public ViewPropertyAnimator Rotation(float value)
        {
            _view.Rotation = value;
            return this;
        }

        /// <summary>
        /// The values asked for are already set, so starting only has the view drawn again with
        /// them.
        /// </summary>
        public void Start() => _view.Invalidate();

        public ViewPropertyAnimator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        public long Duration { get; private set; } = 300;
    }
}
