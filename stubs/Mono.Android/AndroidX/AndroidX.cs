// Stand-in for the Android host (AndroidX AppCompat widgets, ConstraintLayout, Core, SwipeRefreshLayout):
// the support views and helpers the app calls, keeping their state.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidX.AppCompat.Widget
{
    public class AppCompatTextView : TextView
    {
        public AppCompatTextView(Context context) : base(context)
        {
        }

        public AppCompatTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AppCompatTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AppCompatTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class AppCompatEditText : EditText
    {
        public AppCompatEditText(Context context) : base(context)
        {
        }

        public AppCompatEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AppCompatEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AppCompatEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class AppCompatAutoCompleteTextView : AutoCompleteTextView
    {
        public AppCompatAutoCompleteTextView(Context context) : base(context)
        {
        }

        public AppCompatAutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AppCompatAutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AppCompatAutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class AppCompatCheckBox : CheckBox
    {
        public AppCompatCheckBox(Context context) : base(context)
        {
        }

        public AppCompatCheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AppCompatCheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class AppCompatRadioButton : RadioButton
    {
        public AppCompatRadioButton(Context context) : base(context)
        {
        }

        public AppCompatRadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AppCompatRadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class AppCompatButton : Button
    {
        public AppCompatButton(Context context) : base(context)
        {
        }

        public AppCompatButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AppCompatButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AppCompatButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace AndroidX.ConstraintLayout.Widget
{
    /// <summary>
    /// A layout whose children are placed by constraints to the parent and to each other.
    /// </summary>
    public class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context) : base(context)
        {
        }

        public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ConstraintLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ConstraintLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public new class LayoutParams : MarginLayoutParams
        {
            public const int ParentId = 0;
            public const int Unset = -1;

            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
                if (source is LayoutParams constraints)
                {
                    LeftToLeft = constraints.LeftToLeft;
                    LeftToRight = constraints.LeftToRight;
                    RightToLeft = constraints.RightToLeft;
                    RightToRight = constraints.RightToRight;
                    TopToTop = constraints.TopToTop;
                    TopToBottom = constraints.TopToBottom;
                    BottomToTop = constraints.BottomToTop;
                    BottomToBottom = constraints.BottomToBottom;
                }
            }

            /// <summary>
            /// Reads the app:layout_constraint* attributes ("parent" or "@id/x").
            /// </summary>
            public LayoutParams(Context context, IAttributeSet attrs) : base(context, attrs)
            {
                // Start and end attributes are folded into the left and right constraints in this
                // stub; the library keeps start and end constraints apart and resolves them by
                // layout direction.
                LeftToLeft = Constraint(context, attrs, "layout_constraintLeft_toLeftOf", "layout_constraintStart_toStartOf");
                LeftToRight = Constraint(context, attrs, "layout_constraintLeft_toRightOf", "layout_constraintStart_toEndOf");
                RightToLeft = Constraint(context, attrs, "layout_constraintRight_toLeftOf", "layout_constraintEnd_toStartOf");
                RightToRight = Constraint(context, attrs, "layout_constraintRight_toRightOf", "layout_constraintEnd_toEndOf");
                TopToTop = Constraint(context, attrs, "layout_constraintTop_toTopOf", null);
                TopToBottom = Constraint(context, attrs, "layout_constraintTop_toBottomOf", null);
                BottomToTop = Constraint(context, attrs, "layout_constraintBottom_toTopOf", null);
                BottomToBottom = Constraint(context, attrs, "layout_constraintBottom_toBottomOf", null);
            }

            public int LeftToLeft { get; set; } = Unset;

            public int LeftToRight { get; set; } = Unset;

            public int RightToLeft { get; set; } = Unset;

            public int RightToRight { get; set; } = Unset;

            public int TopToTop { get; set; } = Unset;

            public int TopToBottom { get; set; } = Unset;

            public int BottomToTop { get; set; } = Unset;

            public int BottomToBottom { get; set; } = Unset;

            private static int Constraint(Context context, IAttributeSet attrs, string name, string alternative)
            {
                var value = attrs?.GetAttributeValue(null, name) ?? (alternative == null ? null : attrs?.GetAttributeValue(null, alternative));
                if (value == null)
                {
                    return Unset;
                }

                return value == "parent" ? ParentId : context.Resources.GetIdentifier(value.Substring(value.IndexOf('/') + 1), "id", context.PackageName);
            }
        }
    }

    /// <summary>
    /// The sizes of a constraint layout's children, taken from a layout and applied to one.
    /// </summary>
    public class ConstraintSet : Java.Lang.Object
    {
        /// <summary>
        /// This stub keeps only each child's width and height, so ApplyTo changes nothing but
        /// sizes; the library's ConstraintSet also copies and applies each child's constraints,
        /// margins and visibility.
        /// </summary>
        private readonly Dictionary<int, int[]> _sizes = new Dictionary<int, int[]>();

        /// <summary>
        /// Takes the size of each child that has an id.
        /// </summary>
        public void Clone(ConstraintLayout constraintLayout)
        {
            _sizes.Clear();
            for (var i = 0; i < constraintLayout.ChildCount; i++)
            {
                var child = constraintLayout.GetChildAt(i);
                if (child.Id == View.NoId)
                {
                    throw new Java.Lang.RuntimeException("All children of ConstraintLayout must have ids to use ConstraintSet");
                }

                var parameters = child.LayoutParameters;
                _sizes[child.Id] = new[] { parameters?.Width ?? ViewGroup.LayoutParams.WrapContent, parameters?.Height ?? ViewGroup.LayoutParams.WrapContent };
            }
        }

        public void ConstrainWidth(int viewId, int width) => Size(viewId)[0] = width;

        public void ConstrainHeight(int viewId, int height) => Size(viewId)[1] = height;

        /// <summary>
        /// Gives the layout's children the sizes of the set.
        /// </summary>
        public void ApplyTo(ConstraintLayout constraintLayout)
        {
            for (var i = 0; i < constraintLayout.ChildCount; i++)
            {
                var child = constraintLayout.GetChildAt(i);
                if (_sizes.TryGetValue(child.Id, out var size))
                {
                    var parameters = child.LayoutParameters ?? new ConstraintLayout.LayoutParams(size[0], size[1]);
                    parameters.Width = size[0];
                    parameters.Height = size[1];
                    child.LayoutParameters = parameters;
                }
            }
        }

        private int[] Size(int viewId)
        {
            if (!_sizes.TryGetValue(viewId, out var size))
            {
                size = new[] { ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent };
                _sizes[viewId] = size;
            }

            return size;
        }
    }
}

namespace AndroidX.CardView.Widget
{
    /// <summary>
    /// A frame with rounded corners and a shadow.
    /// </summary>
    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context)
        {
        }

        public CardView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected CardView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public float CardElevation { get; set; }

        public float Radius { get; set; }

        public ColorStateList CardBackgroundColor { get; private set; }

        public void SetCardBackgroundColor(Color color) => CardBackgroundColor = ColorStateList.ValueOf(color);
    }
}

namespace AndroidX.Core.App
{
    /// <summary>
    /// Builds notifications.
    /// </summary>
    public static class NotificationCompat
    {
        public const int PriorityMax = 2;

        public abstract class Style : Java.Lang.Object
        {
            internal abstract void Apply(Notification notification);
        }

        public class BigTextStyle : Style
        {
            private string _bigText;

            public BigTextStyle BigText(string cs)
            {
                _bigText = cs;
                return this;
            }

            internal override void Apply(Notification notification) => notification.BigText = _bigText;
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Notification _notification = new Notification();
            private Style _style;

            public Builder(Context context, string channelId)
            {
                _notification.ChannelId = channelId;
            }

            public Builder SetSmallIcon(int icon)
            {
                _notification.SmallIcon = icon;
                return this;
            }

            public Builder SetAutoCancel(bool autoCancel)
            {
                _notification.AutoCancel = autoCancel;
                return this;
            }

            public Builder SetPriority(int priority)
            {
                _notification.Priority = priority;
                return this;
            }

            public Builder SetColor(int argb)
            {
                _notification.Color = argb;
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                _notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                _notification.Text = text;
                return this;
            }

            public Builder SetSound(Android.Net.Uri sound)
            {
                _notification.Sound = sound;
                return this;
            }

            public Builder SetNumber(int number)
            {
                _notification.Number = number;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                _notification.ContentIntent = intent;
                return this;
            }

            public Builder SetStyle(Style style)
            {
                _style = style;
                return this;
            }

            public Builder SetChannelId(string channelId)
            {
                _notification.ChannelId = channelId;
                return this;
            }

            /// <summary>
            /// Every call returns the same Notification object, so setters called after Build
            /// change notifications already returned; the library builds a new Notification on each
            /// call.
            /// </summary>
            public Notification Build()
            {
                _style?.Apply(_notification);
                return _notification;
            }
        }
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        /// <summary>
        /// This stub always gives a list with one color for every state; the library reads a color
        /// selector resource with its own color for each state.
        /// </summary>
        public static ColorStateList GetColorStateList(Context context, int id) => ColorStateList.ValueOf(context.Resources.ResolveColor(id));
    }

    /// <summary>
    /// Shares the app's files with other apps through content addresses.
    /// </summary>
    public static class FileProvider
    {
        /// <summary>
        /// content://authority/files/&lt;file name&gt; for a file of the app.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            // The context is ignored, and only the file's name is kept, so files of the same name
            // in different folders get the same address and no file is refused; the library maps
            // the file's folder through the provider's configured paths and throws
            // IllegalArgumentException for a file outside them.
            return Android.Net.Uri.Parse("content://" + authority + "/files/" + Uri.EscapeDataString(file.Name));
        }
    }
}

namespace AndroidX.Core.View
{
    public static class ViewCompat
    {
        public static void SetElevation(Android.Views.View view, float elevation) => view.Elevation = elevation;
    }
}

namespace AndroidX.Core.Widget
{
    /// <summary>
    /// A scroll view that scrolls inside another scrolling parent: as a ScrollView, its one child
    /// is measured at its own full height, and scrolled up to its end, also by a finger's drag.
    /// </summary>
    public class NestedScrollView : FrameLayout
    {
        private readonly Drag _drag = new Drag(true);

        public NestedScrollView(Context context) : base(context)
        {
        }

        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public NestedScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected NestedScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void MeasureChildWithMargins(Android.Views.View child, int parentWidthMeasureSpec, int widthUsed, int parentHeightMeasureSpec, int heightUsed)
        {
            base.MeasureChildWithMargins(child, parentWidthMeasureSpec, widthUsed, MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified), heightUsed);
        }

        public override void ScrollTo(int x, int y)
        {
            base.ScrollTo(0, Android.Widget.ScrollView.ScrollRange(this, y));
        }

        /// <summary>
        /// A finger's drag up or down, past the touch slop, scrolls the child; the view takes a
        /// touch down that its children leave, so the drag after it is its own.
        /// </summary>
        public override bool OnInterceptTouchEvent(MotionEvent ev) => _drag.Intercept(this, ev);

        public override bool OnTouchEvent(MotionEvent e) => _drag.Scroll(this, e) || e.Action == MotionEventActions.Down || base.OnTouchEvent(e);
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    /// <summary>
    /// A layout that refreshes its content when pulled down; Refreshing shows the spinner.
    /// </summary>
    public class SwipeRefreshLayout : ViewGroup
    {
        private bool _refreshing;

        public SwipeRefreshLayout(Context context) : base(context)
        {
        }

        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected SwipeRefreshLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler Refresh;

        public bool Refreshing
        {
            get => _refreshing;
            set => _refreshing = value;
        }

        public int[] ColorSchemeColors { get; private set; } = new int[0];

        public void SetColorSchemeResources(params int[] colorResIds)
        {
            ColorSchemeColors = Array.ConvertAll(colorResIds, id => Context.Resources.ResolveColor(id).ToArgb());
        }

        /// <summary>
        /// Pulls the content down, as the user does: the layout starts refreshing and tells the
        /// Refresh handlers.
        /// </summary>
        public void PullToRefresh()
        {
            // This method is not part of the library, where only the user's pull gesture starts a
            // refresh and calls the handlers; setting Refreshing, here as there, calls no handler.
            _refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }
    }
}
