// Stand-in for the Android host (Mono.Android): Android.Widget text views — a text view keeps its
// text (raising TextChanged when it changes), hint, colors, typeface, lines and compound drawables;
// measured, it is as high as its lines.
using System;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    public class TextView : View
    {
        private ICharSequence _text = new Java.Lang.String(string.Empty);
        private IInputFilter[] _filters = new IInputFilter[0];
        private float _textSizePx;

        public TextView(Context context) : base(context)
        {
            _textSizePx = TypedValue.ApplyDimension(ComplexUnitType.Sp, 14, Resources.DisplayMetrics);
        }

        public TextView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            _textSizePx = TypedValue.ApplyDimension(ComplexUnitType.Sp, 14, Resources.DisplayMetrics);
            if (attrs != null)
            {
                ApplyTextAttributes(new LayoutAttributes(context, attrs));
            }
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2,
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        /// <summary>
        /// Raised when the keyboard's action key (Next, Done ...) is pressed in the view.
        /// </summary>
        public event EventHandler<EditorActionEventArgs> EditorAction;

        /// <summary>
        /// The user pressed the keyboard's action key: raises EditorAction; true when a handler
        /// took the action.
        /// </summary>
        public bool OnEditorAction(ImeAction actionCode)
        {
            // With no handler, or when the handlers set Handled to false, nothing more happens in
            // this stub; Android's TextView would then move focus to the next view for Next and
            // hide the keyboard for Done.
            if (EditorAction == null)
            {
                return false;
            }

            var e = new EditorActionEventArgs(true, actionCode);
            EditorAction(this, e);
            return e.Handled;
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId)
            {
                Handled = handled;
                ActionId = actionId;
            }

            public bool Handled { get; set; }

            public ImeAction ActionId { get; }
        }

        public string Text
        {
            get => _text.ToString();
            set => SetText(new Java.Lang.String(value ?? string.Empty), BufferType.Normal);
        }

        /// <summary>
        /// The text with its styles (spans).
        /// </summary>
        public ICharSequence TextFormatted
        {
            get => _text;
            set => SetText(value ?? new Java.Lang.String(string.Empty), BufferType.Spannable);
        }

        public BufferType TextBufferType { get; private set; }

        public string Hint { get; set; }

        public float TextSize
        {
            get => _textSizePx;
            set => SetTextSize(ComplexUnitType.Sp, value);
        }

        /// <summary>
        /// A fixed black in this stub, where Android takes a text view's default text color from
        /// the theme.
        /// </summary>
        public ColorStateList TextColors { get; private set; } = ColorStateList.ValueOf(Color.Black);

        public ColorStateList HintTextColors { get; private set; }

        public Typeface Typeface { get; set; } = Typeface.Default;

        public PaintFlags PaintFlags { get; set; } = PaintFlags.AntiAlias;

        public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Left;

        public TextAlignment TextAlignment { get; set; } = TextAlignment.Gravity;

        public InputTypes InputType { get; set; }

        public ImeAction ImeOptions { get; set; }

        public int MaxLines { get; private set; } = int.MaxValue;

        public int MinLines { get; private set; }

        public bool IsSingleLine { get; private set; }

        public bool HorizontallyScrolling { get; private set; }

        public bool AllCaps { get; private set; }

        public bool IncludeFontPadding { get; private set; } = true;

        public TextUtils.TruncateAt? Ellipsize { get; set; }

        /// <summary>
        /// The style last applied with SetTextAppearance, or 0.
        /// </summary>
        public int TextAppearance { get; private set; }

        /// <summary>
        /// Left, top, right and bottom compound drawables.
        /// </summary>
        public Drawable[] CompoundDrawables { get; private set; } = new Drawable[4];

        /// <summary>
        /// Puts the text in the view after the input filters had their say; raises TextChanged
        /// when it differs.
        /// </summary>
        public void SetText(ICharSequence text, BufferType type)
        {
            foreach (var filter in _filters)
            {
                var filtered = filter.FilterFormatted(text, 0, text.Length(), new SpannableString(string.Empty), 0, 0);
                if (filtered != null)
                {
                    text = filtered;
                }
            }

            var before = _text.ToString();
            _text = text;
            TextBufferType = type;
            var after = text.ToString();
            // Handlers run only when the plain string changes, so setting the same text again, or
            // new spans on the same characters, raises nothing here; Android's TextView notifies
            // its text watchers on every SetText.
            if (before != after)
            {
                OnTextChanged(after, 0, before.Length, after.Length);
                TextChanged?.Invoke(this, new TextChangedEventArgs(after, 0, before.Length, after.Length));
            }
        }

        public void SetText(string text, BufferType type) => SetText(new Java.Lang.String(text ?? string.Empty), type);

        public void SetText(int resid) => Text = Resources.GetString(resid);

        /// <summary>
        /// Called when the text changed, before the TextChanged handlers.
        /// </summary>
        protected virtual void OnTextChanged(string text, int start, int lengthBefore, int lengthAfter)
        {
            Invalidate();
        }

        /// <summary>
        /// As wide as the parent lets it be, and as high as its text's lines (within MinLines and
        /// MaxLines, each 1.17 times the text size, as the default font's are) with the padding.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Only '\n' breaks count as lines and the width never depends on the text, so
            // wrap_content takes the whole width offered; Android measures the text and wraps long
            // lines onto further lines.
            var lines = Math.Max(MinLines, Math.Min(MaxLines, Text.Split('\n').Length));
            var height = PaddingTop + PaddingBottom + (int)Math.Ceiling(lines * _textSizePx * 1.17f);
            SetMeasuredDimension(GetDefaultSize(MinimumWidth, widthMeasureSpec), ResolveSize(Math.Max(height, MinimumHeight), heightMeasureSpec));
        }

        public void SetTextSize(ComplexUnitType unit, float size)
        {
            _textSizePx = TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics);
            RequestLayout();
        }

        public void SetTextColor(Color color) => TextColors = ColorStateList.ValueOf(color);

        public void SetTextColor(ColorStateList colors) => TextColors = colors ?? throw new ArgumentNullException(nameof(colors));

        public void SetHintTextColor(Color color) => HintTextColors = ColorStateList.ValueOf(color);

        public void SetHintTextColor(ColorStateList colors) => HintTextColors = colors;

        public void SetTypeface(Typeface typeface, TypefaceStyle style) => Typeface = Typeface.Create(typeface, style);

        public void SetMaxLines(int maxLines) => MaxLines = maxLines;

        public void SetMinLines(int minLines) => MinLines = minLines;

        public void SetSingleLine(bool singleLine)
        {
            IsSingleLine = singleLine;
            MaxLines = singleLine ? 1 : int.MaxValue;
            HorizontallyScrolling = singleLine;
        }

        public void SetHorizontallyScrolling(bool whether) => HorizontallyScrolling = whether;

        public void SetAllCaps(bool allCaps) => AllCaps = allCaps;

        public void SetIncludeFontPadding(bool includePad) => IncludeFontPadding = includePad;

        public void SetFilters(IInputFilter[] filters) => _filters = filters ?? throw new ArgumentNullException(nameof(filters));

        /// <summary>
        /// Takes the style's textSize, textColor and textStyle items.
        /// </summary>
        public void SetTextAppearance(int resId)
        {
            // Android's SetTextAppearance also applies further items of the style, such as
            // textColorHint, textAllCaps and fontFamily, which this stub ignores.
            TextAppearance = resId;
            var size = Resources.Theme.StyleItems(Resources, resId, "android:textSize").FirstOrDefault();
            if (size != null)
            {
                _textSizePx = Resources.Table.ParseDimension(size, Resources.DisplayMetrics);
            }

            var color = Resources.Theme.StyleItems(Resources, resId, "android:textColor").FirstOrDefault();
            if (color != null)
            {
                SetTextColor(Resources.ParseColor(color));
            }

            var style = Resources.Theme.StyleItems(Resources, resId, "android:textStyle").FirstOrDefault();
            if (style != null)
            {
                SetTypeface(Typeface, ParseTextStyle(style));
            }
        }

        public void SetCompoundDrawables(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
            CompoundDrawables = new[] { left, top, right, bottom };
        }

        /// <summary>
        /// Sets the compound drawables, each bounded to its own size.
        /// </summary>
        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
            foreach (var drawable in new[] { left, top, right, bottom })
            {
                drawable?.SetBounds(0, 0, Math.Max(0, drawable.IntrinsicWidth), Math.Max(0, drawable.IntrinsicHeight));
            }

            SetCompoundDrawables(left, top, right, bottom);
        }

        private static TypefaceStyle ParseTextStyle(string style)
        {
            var result = TypefaceStyle.Normal;
            foreach (var part in style.Split('|'))
            {
                if (part.Trim() == "bold")
                {
                    result |= TypefaceStyle.Bold;
                }
                else if (part.Trim() == "italic")
                {
                    result |= TypefaceStyle.Italic;
                }
            }

            return result;
        }

        private void ApplyTextAttributes(LayoutAttributes attrs)
        {
            // Only the attributes below are read in this stub; others that Android's TextView
            // applies, such as maxLength (as a length filter), inputType, imeOptions, ellipsize,
            // lines and the drawableLeft family, keep their defaults here.
            var text = attrs.GetString("text");
            if (text != null)
            {
                _text = new Java.Lang.String(text);
            }

            Hint = attrs.GetString("hint") ?? Hint;
            var color = attrs.GetColor("textColor");
            if (color.HasValue)
            {
                SetTextColor(color.Value);
            }

            var hintColor = attrs.GetColor("textColorHint");
            if (hintColor.HasValue)
            {
                SetHintTextColor(hintColor.Value);
            }

            _textSizePx = attrs.GetDimension("textSize", _textSizePx);
            var style = attrs.GetString("textStyle");
            if (style != null)
            {
                Typeface = Typeface.Create(Typeface, ParseTextStyle(style));
            }

            MaxLines = attrs.GetInt("maxLines", MaxLines);
            MinLines = attrs.GetInt("minLines", MinLines);
            if (attrs.GetBoolean("singleLine", false))
            {
                SetSingleLine(true);
            }

            AllCaps = attrs.GetBoolean("textAllCaps", AllCaps);
            Gravity = attrs.GetGravity("gravity") ?? Gravity;
        }
    }

    /// <summary>
    /// A text view the user types in; it takes focus.
    /// </summary>
    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
            Focusable = true;
            Clickable = true;
        }

        public EditText(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Focusable = attrs == null || new LayoutAttributes(context, attrs).GetBoolean("focusable", true);
            Clickable = true;
        }

        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
            Clickable = true;
            Focusable = true;
        }

        public Button(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Clickable = attrs == null || new LayoutAttributes(context, attrs).GetBoolean("clickable", true);
            Focusable = true;
        }

        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    /// <summary>
    /// A button with a checked state (check box, radio button, switch).
    /// </summary>
    public abstract class CompoundButton : Button
    {
        private bool _checked;

        protected CompoundButton(Context context) : base(context)
        {
        }

        protected CompoundButton(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            _checked = attrs != null && new LayoutAttributes(context, attrs).GetBoolean("checked", false);
        }

        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public virtual bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value)
                {
                    return;
                }

                _checked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public ColorStateList SupportButtonTintList { get; set; }

        /// <summary>
        /// A click toggles the checked state before the click handlers run.
        /// </summary>
        public override bool PerformClick()
        {
            Toggle();
            base.PerformClick();
            // Always reports the click as handled; Android's CompoundButton returns what the base
            // click returned, which is false when no click listener ran.
            return true;
        }

        public virtual void Toggle() => Checked = !Checked;

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// A radio button is only checked by a click, never unchecked.
        /// </summary>
        public override void Toggle()
        {
            if (!Checked)
            {
                Checked = true;
            }
        }
    }
}
