// Stand-in for the Android host (Mono.Android): the activity window (its decor and content views and
// flags), the window manager and display this host reports, touch events and input options.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        NotFocusable = 8,
        NotTouchable = 16,
        KeepScreenOn = 128,
        Fullscreen = 1024,
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0,
        AdjustResize = 16,
        AdjustPan = 32,
    }

    /// <summary>
    /// An activity's or dialog's window: a decor view (a FrameLayout) holding the content frame
    /// (id android:id/content) that SetContentView fills.
    /// </summary>
    public class Window : Java.Lang.Object
    {
        private readonly FrameLayout _contentParent;

        internal Window(Context context)
        {
            Context = context;
            DecorView = new FrameLayout(context);
            _contentParent = new FrameLayout(context) { Id = Android.Resource.Id.Content };
            ((ViewGroup)DecorView).AddView(_contentParent, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        public Context Context { get; }

        public View DecorView { get; }

        public WindowManagerFlags Flags { get; private set; }

        public Drawable BackgroundDrawable { get; private set; }

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;

        public void SetBackgroundDrawable(Drawable drawable) => BackgroundDrawable = drawable;

        /// <summary>
        /// Replaces the content with the layout, inflated into the content frame.
        /// </summary>
        public void SetContentView(int layoutResId)
        {
            _contentParent.RemoveAllViews();
            LayoutInflater.From(Context).Inflate(layoutResId, _contentParent, true);
        }

        public void SetContentView(View view)
        {
            SetContentView(view, view.LayoutParameters ?? new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        public void SetContentView(View view, ViewGroup.LayoutParams parameters)
        {
            _contentParent.RemoveAllViews();
            _contentParent.AddView(view, parameters);
        }

        public View FindViewById(int id) => DecorView.FindViewById(id);
    }

    public interface IWindowManager : Runtime.IJavaObject
    {
        Display DefaultDisplay { get; }

        WindowMetrics CurrentWindowMetrics { get; }

        void AddView(View view, ViewGroup.LayoutParams @params);

        void RemoveView(View view);
    }

    /// <summary>
    /// The host's one window manager, over its one display.
    /// </summary>
    internal sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        private readonly DisplayMetrics _metrics;

        public WindowManager(DisplayMetrics metrics)
        {
            _metrics = metrics;
            DefaultDisplay = new Display(metrics);
        }

        public Display DefaultDisplay { get; }

        public WindowMetrics CurrentWindowMetrics => new WindowMetrics(new Rect(0, 0, _metrics.WidthPixels, _metrics.HeightPixels), WindowInsets.OfDisplay(_metrics));

        /// <summary>
        /// Shows the view tree in a window the display's size: it is measured and laid out there
        /// now and after each layout request in it.
        /// </summary>
        public void AddView(View view, ViewGroup.LayoutParams @params) => view.SetWindow((_metrics.WidthPixels, _metrics.HeightPixels));

        public void RemoveView(View view) => view.SetWindow(null);
    }

    public sealed class Display : Java.Lang.Object
    {
        private readonly DisplayMetrics _metrics;

        internal Display(DisplayMetrics metrics)
        {
            _metrics = metrics;
        }

        /// <summary>
        /// Copies the display's metrics into <paramref name="outMetrics"/>.
        /// </summary>
        public void GetMetrics(DisplayMetrics outMetrics) => outMetrics.SetTo(_metrics);
    }

    public sealed class WindowMetrics : Java.Lang.Object
    {
        internal WindowMetrics(Rect bounds, WindowInsets insets)
        {
            Bounds = bounds;
            WindowInsets = insets;
        }

        public Rect Bounds { get; }

        public WindowInsets WindowInsets { get; }
    }

    public sealed class Insets : Java.Lang.Object
    {
        internal Insets(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; }

        public int Top { get; }

        public int Right { get; }

        public int Bottom { get; }
    }

    /// <summary>
    /// The parts of the window the system bars take: the status bar (24dp) at the top and the
    /// navigation bar (48dp) at the bottom of this host's display.
    /// </summary>
    public sealed class WindowInsets : Java.Lang.Object
    {
        private readonly int _statusBar;
        private readonly int _navigationBar;

        private WindowInsets(int statusBar, int navigationBar)
        {
            _statusBar = statusBar;
            _navigationBar = navigationBar;
        }

        internal static WindowInsets OfDisplay(DisplayMetrics metrics)
        {
            return new WindowInsets((int)Math.Round(24 * metrics.Density), (int)Math.Round(48 * metrics.Density));
        }

        public int StableInsetBottom => _navigationBar;

        public Insets GetInsetsIgnoringVisibility(int typeMask)
        {
            var top = (typeMask & Type.StatusBars()) != 0 ? _statusBar : 0;
            var bottom = (typeMask & Type.NavigationBars()) != 0 ? _navigationBar : 0;
            return new Insets(0, top, 0, bottom);
        }

        public static class Type
        {
            public static int StatusBars() => 1;

            public static int NavigationBars() => 2;

            public static int SystemBars() => StatusBars() | NavigationBars();
        }
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        PointerDown = 5,
        PointerUp = 6,
    }

    /// <summary>
    /// A touch at a point of a view.
    /// </summary>
    public sealed class MotionEvent : Java.Lang.Object
    {
        private readonly float _x;
        private readonly float _y;

        private MotionEvent(MotionEventActions action, float x, float y)
        {
            Action = action;
            _x = x;
            _y = y;
        }

        /// <summary>
        /// A touch event, as a host program sends one to a view's DispatchTouchEvent.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
        {
            return new MotionEvent(action, x, y);
        }

        public MotionEventActions Action { get; }

        public MotionEventActions ActionMasked => Action;

        public float GetX() => _x;

        public float GetY() => _y;

        internal MotionEvent Offset(float dx, float dy) => new MotionEvent(Action, _x + dx, _y + dy);
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        ImeNull = 0,
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6,
    }
}

namespace Android.Views
{
    /// <summary>
    /// An item of a menu (a bottom navigation tab, an option).
    /// </summary>
    public interface IMenuItem
    {
        int ItemId { get; }

        string Title { get; }
    }
}
