// Stand-in for the Android host (Google.Android.Material): the Material components the app uses —
// text input layouts, buttons, check and radio buttons, shape drawables, bottom sheets, snackbars
// and bottom navigation — keeping their state.
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using SkiaSharp;

namespace Google.Android.Material.TextField
{
    /// <summary>
    /// A frame around an edit text with a hint, an error and a helper text below it. The edit text
    /// added to it becomes its EditText; the helper text view carries the app's
    /// textinput_helper_text id and the error view its textinput_error id, when the app has them.
    /// </summary>
    public class TextInputLayout : LinearLayout
    {
        private string _error;
        private string _hint;

        public TextInputLayout(Context context) : this(context, null)
        {
        }

        public TextInputLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public TextInputLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Orientation = Orientation.Vertical;
            InputFrame = new FrameLayout(context);
            HelperTextView = new AppCompatTextView(context) { Id = LibraryId("textinput_helper_text"), Visibility = ViewStates.Gone };
            ErrorView = new AppCompatTextView(context) { Id = LibraryId("textinput_error"), Visibility = ViewStates.Gone };
            base.AddView(InputFrame, -1, new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent));
            base.AddView(HelperTextView, -1, new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent));
            base.AddView(ErrorView, -1, new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent));
            if (attrs != null)
            {
                _hint = attrs.GetAttributeValue("http://schemas.android.com/apk/res/android", "hint");
            }
        }

        protected TextInputLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private FrameLayout InputFrame { get; }

        private AppCompatTextView HelperTextView { get; }

        private AppCompatTextView ErrorView { get; }

        /// <summary>
        /// The edit text inside the layout, or null until one is added.
        /// </summary>
        public EditText EditText { get; private set; }

        public string Hint
        {
            // Ignores HintEnabled and falls back to the edit text's own hint; the library's
            // getHint gives null while the hint is off, and takes the hint over from an added edit
            // text.
            get => _hint ?? EditText?.Hint;
            set => _hint = value;
        }

        public bool HintEnabled { get; set; } = true;

        /// <summary>
        /// The error shown below the field; setting one turns the error on, null clears it.
        /// </summary>
        public string Error
        {
            get => ErrorEnabled ? _error : null;
            set
            {
                _error = value;
                if (!string.IsNullOrEmpty(value))
                {
                    ErrorEnabled = true;
                }

                ErrorView.Text = value;
                ErrorView.Visibility = string.IsNullOrEmpty(value) ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        public bool ErrorEnabled { get; set; }

        public string HelperText
        {
            get => HelperTextView.Text;
            set
            {
                HelperTextView.Text = value;
                // An empty helper text leaves HelperTextEnabled as it was and only hides the view,
                // whereas the library turns helper text off when given empty text.
                HelperTextEnabled = HelperTextEnabled || !string.IsNullOrEmpty(value);
                HelperTextView.Visibility = HelperTextEnabled && !string.IsNullOrEmpty(value) ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public bool HelperTextEnabled { get; set; }

        /// <summary>
        /// Text shown in the empty field while it has focus.
        /// </summary>
        public string PlaceholderText { get; set; }

        /// <summary>
        /// Counter and placeholder settings are only stored here; no counter or placeholder view is
        /// ever drawn, unlike the library.
        /// </summary>
        public bool CounterEnabled { get; set; }

        public int CounterMaxLength { get; set; } = -1;

        public ColorStateList DefaultHintTextColor { get; set; }

        /// <summary>
        /// An edit text goes inside the input frame and becomes EditText; anything else is added
        /// as usual.
        /// </summary>
        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            if (child is EditText editText)
            {
                if (EditText != null)
                {
                    throw new ArgumentException("We already have an EditText, can only have one");
                }

                EditText = editText;
                InputFrame.AddView(child, new FrameLayout.LayoutParams(@params?.Width ?? LayoutParams.MatchParent, @params?.Height ?? LayoutParams.WrapContent));
                return;
            }

            base.AddView(child, index, @params);
        }

        private int LibraryId(string name) => Context.Resources.GetIdentifier(name, "id", Context.PackageName) is var id && id != 0 ? id : NoId;
    }

    public class TextInputEditText : AppCompatEditText
    {
        public TextInputEditText(Context context) : base(context)
        {
        }

        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TextInputEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected TextInputEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Google.Android.Material.Button
{
    public class MaterialButton : AppCompatButton
    {
        public MaterialButton(Context context) : base(context)
        {
        }

        public MaterialButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public MaterialButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected MaterialButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Both values are only stored: they change neither the button's background nor any drawn
        /// icon, unlike the library's button, which applies them.
        /// </summary>
        public ColorStateList BackgroundTintList { get; set; }

        public Drawable Icon { get; set; }
    }
}

namespace Google.Android.Material.CheckBox
{
    public class MaterialCheckBox : AppCompatCheckBox
    {
        public MaterialCheckBox(Context context) : base(context)
        {
        }

        public MaterialCheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected MaterialCheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Google.Android.Material.RadioButton
{
    public class MaterialRadioButton : AppCompatRadioButton
    {
        public MaterialRadioButton(Context context) : base(context)
        {
        }

        public MaterialRadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected MaterialRadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Google.Android.Material.TextView
{
    public class MaterialTextView : AppCompatTextView
    {
        public MaterialTextView(Context context) : base(context)
        {
        }

        public MaterialTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public MaterialTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected MaterialTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Google.Android.Material.Shape
{
    public static class CornerFamily
    {
        public const int Rounded = 0;
    }

    /// <summary>
    /// The corner sizes of a shape, clockwise from the top left.
    /// </summary>
    public class ShapeAppearanceModel : Java.Lang.Object
    {
        public ShapeAppearanceModel()
        {
        }

        private ShapeAppearanceModel(float[] corners)
        {
            Corners = corners;
        }

        internal float[] Corners { get; } = new float[4];

        public Builder ToBuilder() => new Builder((float[])Corners.Clone());

        public class Builder : Java.Lang.Object
        {
            private readonly float[] _corners;

            internal Builder(float[] corners)
            {
                _corners = corners;
            }

            /// <summary>
            /// cornerFamily is ignored by these setters, so every corner stays rounded; in the
            /// library a cut family gives cut corners.
            /// </summary>
            public Builder SetAllCorners(int cornerFamily, float cornerSize)
            {
                for (var i = 0; i < _corners.Length; i++)
                {
                    _corners[i] = cornerSize;
                }

                return this;
            }

            public Builder SetTopLeftCorner(int cornerFamily, float cornerSize)
            {
                _corners[0] = cornerSize;
                return this;
            }

            public Builder SetTopRightCorner(int cornerFamily, float cornerSize)
            {
                _corners[1] = cornerSize;
                return this;
            }

            public ShapeAppearanceModel Build() => new ShapeAppearanceModel((float[])_corners.Clone());
        }
    }

    /// <summary>
    /// A shape of the appearance model, filled and stroked with colors for the drawable's state.
    /// </summary>
    public class MaterialShapeDrawable : Drawable
    {
        public const int ShadowCompatModeAlways = 2;

        private int[] _state = new int[0];

        public MaterialShapeDrawable(ShapeAppearanceModel shapeAppearanceModel)
        {
            ShapeAppearanceModel = shapeAppearanceModel;
        }

        public ShapeAppearanceModel ShapeAppearanceModel { get; }

        public ColorStateList FillColor { get; set; }

        public ColorStateList StrokeColor { get; set; }

        public float StrokeWidth { get; set; }

        /// <summary>
        /// The shadow settings are only stored; Draw never paints a shadow, unlike the library
        /// drawable.
        /// </summary>
        public int ShadowCompatibilityMode { get; set; }

        public int ShadowVerticalOffset { get; set; }

        public int ShadowRadius { get; set; }

        /// <summary>
        /// Sets the view state the colors are picked for; true when it changed.
        /// </summary>
        public bool SetState(int[] stateSet)
        {
            var changed = !System.Linq.Enumerable.SequenceEqual(_state, stateSet ?? new int[0]);
            _state = stateSet ?? new int[0];
            return changed;
        }

        public override void Draw(Canvas canvas)
        {
            var rect = new SKRect(Bounds.Left, Bounds.Top, Bounds.Right, Bounds.Bottom);
            var corners = ShapeAppearanceModel.Corners;
            var radii = new[] { new SKPoint(corners[0], corners[0]), new SKPoint(corners[1], corners[1]), new SKPoint(corners[2], corners[2]), new SKPoint(corners[3], corners[3]) };
            var shape = new SKRoundRect();
            shape.SetRectRadii(rect, radii);
            var target = canvas.SKCanvasOf();
            if (FillColor != null)
            {
                using (var fill = new SKPaint { Color = new SKColor((uint)ColorFor(FillColor)).WithAlpha((byte)Alpha), IsAntialias = true })
                {
                    target.DrawRoundRect(shape, fill);
                }
            }

            if (StrokeColor != null && StrokeWidth > 0)
            {
                using (var stroke = new SKPaint { Color = new SKColor((uint)ColorFor(StrokeColor)), Style = SKPaintStyle.Stroke, StrokeWidth = StrokeWidth, IsAntialias = true })
                {
                    target.DrawRoundRect(shape, stroke);
                }
            }
        }

        /// <summary>
        /// The color of the first state set the drawable's state holds.
        /// </summary>
        private int ColorFor(ColorStateList list)
        {
            for (var i = 0; i < list.States.Length && i < list.Colors.Length; i++)
            {
                // Every id in a state set must be present in _state, so an entry with a negative
                // id never matches here, while Android's ColorStateList reads a negative id as a
                // state that must be absent.
                if (System.Linq.Enumerable.All(list.States[i], state => System.Array.IndexOf(_state, state) >= 0))
                {
                    return list.Colors[i];
                }
            }

            return list.DefaultColor;
        }
    }
}

namespace Google.Android.Material.BottomSheet
{
    /// <summary>
    /// A dialog that slides up from the bottom.
    /// </summary>
    public class BottomSheetDialog : Dialog
    {
        /// <summary>
        /// No bottom sheet container or behavior is set up in this stub, so it shows as a plain
        /// Dialog, unlike the library, which puts the content in a sliding sheet.
        /// </summary>
        public BottomSheetDialog(Context context) : base(context)
        {
        }

        public BottomSheetDialog(Context context, int theme) : base(context, theme)
        {
        }

        protected BottomSheetDialog(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener)
        {
        }

        protected BottomSheetDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Google.Android.Material.Snackbar
{
    /// <summary>
    /// A short message at the bottom of a view's screen. Show adds its layout to the nearest frame
    /// (the content frame or the window's decor); it leaves after its duration or on Dismiss.
    /// </summary>
    public class Snackbar : Java.Lang.Object
    {
        public const int LengthIndefinite = -2;
        public const int LengthShort = -1;
        public const int LengthLong = 0;

        private readonly ViewGroup _parent;
        private readonly int _duration;
        private int _shown;

        private Snackbar(ViewGroup parent, string text, int duration)
        {
            _parent = parent;
            _duration = duration;
            Text = text;
            // The layout stays empty: Text is kept on the Snackbar but never put into a text view,
            // while the library's layout shows the message.
            View = new SnackbarLayout(parent.Context)
            {
                LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, GravityFlags.Bottom),
            };
        }

        public string Text { get; }

        public SnackbarLayout View { get; }

        public bool IsShown => View.Parent != null;

        public static Snackbar Make(View view, string text, int duration)
        {
            var parent = FindSuitableParent(view) ?? throw new ArgumentException("No suitable parent found from the given view. Please provide a valid view.");
            return new Snackbar(parent, text, duration);
        }

        public void Show()
        {
            if (!IsShown)
            {
                _parent.AddView(View);
            }

            var shown = ++_shown;
            var milliseconds = _duration == LengthShort ? 1500 : _duration == LengthLong ? 2750 : _duration;
            if (_duration != LengthIndefinite)
            {
                Task.Delay(Math.Max(0, milliseconds)).ContinueWith(_ =>
                {
                    if (shown == _shown)
                    {
                        Dismiss();
                    }
                });
            }
        }

        /// <summary>
        /// Removes the view at once, with no exit animation or callbacks, unlike the library.
        /// </summary>
        public void Dismiss()
        {
            (View.Parent as ViewGroup)?.RemoveView(View);
        }

        /// <summary>
        /// The content frame above the view, else the topmost frame.
        /// </summary>
        private static ViewGroup FindSuitableParent(View view)
        {
            ViewGroup fallback = null;
            var current = view;
            while (current != null)
            {
                // Only FrameLayouts are considered; the library also stops at a CoordinatorLayout
                // and prefers it.
                if (current is FrameLayout frame)
                {
                    if (frame.Id == global::Android.Resource.Id.Content)
                    {
                        return frame;
                    }

                    fallback = frame;
                }

                current = current.Parent as View;
            }

            return fallback;
        }

        public class SnackbarLayout : FrameLayout
        {
            public SnackbarLayout(Context context) : base(context)
            {
            }

            public SnackbarLayout(Context context, IAttributeSet attrs) : base(context, attrs)
            {
            }
        }
    }
}

namespace Google.Android.Material.Navigation
{
    public static class NavigationBarView
    {
        public interface IOnItemSelectedListener
        {
            bool OnNavigationItemSelected(IMenuItem item);
        }
    }
}

namespace Google.Android.Material.BottomNavigation
{
    public enum LabelVisibilityMode
    {
        LabelVisibilityAuto = -1,
        LabelVisibilitySelected = 0,
        LabelVisibilityLabeled = 1,
        LabelVisibilityUnlabeled = 2,
    }

    public class BottomNavigationView : FrameLayout
    {
        public BottomNavigationView(Context context) : base(context)
        {
        }

        public BottomNavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public LabelVisibilityMode LabelVisibilityMode { get; set; } = LabelVisibilityMode.LabelVisibilityAuto;
    }
}
