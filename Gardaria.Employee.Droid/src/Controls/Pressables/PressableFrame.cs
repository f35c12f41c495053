/*
 * Draws one selectable text tile. During construction it inflates a frame and a label into this
 * layout, reads six colors from the XML attributes and keeps its own copy of the frame drawable as
 * the background. DrawPressable copies an item's text and Pressed flag into the view, may replace
 * the colors from a colored item, and repaints the fill, border and text for the current state. A
 * tap on an enabled, unpressed tile marks both the item and the tile as pressed, runs the item's
 * command and then reports the item through OnClicked. InitControl must run before DrawPressable
 * or Title is used, because both rely on the views and drawable it creates.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using Gardaria.Employee.Services.IModels.Pressables;
using Xamarin.Forms.Platform.Android;

namespace Gardaria.Employee.Droid.Controls.Pressables
{
    /// <summary>
    /// Text tile that paints its background, border and text in the selected or unselected colors
    /// according to IsPressed.
    /// </summary>
    public class PressableFrame : LinearLayout, IPressableControl
    {
        /// <summary>
        /// This is the gradient layer taken from the mutated drawable. DrawPressable recolors it in
        /// place each time and sets it as the inner frame's background.
        /// </summary>
        private GradientDrawable _background;
        private FrameLayout _frame;
        private TextView _textView;

        /// <summary>
        /// This is a plain property, separate from the view's own Enabled state. When it is false,
        /// a tap still raises Click, but OnClick returns at once.
        /// </summary>
        public bool IsEnabled { get; set; } = true;

        protected PressableFrame(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            // With null attributes no XML values are read, so each color comes from the theme or
            // from the white default given in InitControl.
            InitControl(null);
        }

        public PressableFrame(Context context) : base(context)
        {
            InitControl(null);
        }


        public PressableFrame(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            InitControl(attrs);
        }

        public PressableFrame(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            InitControl(attrs);
        }

        public PressableFrame(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            InitControl(attrs);
        }

        public Color SelectedColor { get; set; }
        public Color UnSelectedColor { get; set; }
        public Color SelectedTextColor { get; set; }
        public Color UnSelectedTextColor { get; set; }
        public Color SelectedBorderColor { get; set; }
        public Color UnSelectedBorderColor { get; set; }
        /// <summary>
        /// Inside the collection, the adapter assigns this callback on every bind, so a tap routes
        /// the item into the collection's SelectedItem.
        /// </summary>
        public Action<IPressable> OnClicked { get; set; }
        public IPressable Item { get; set; }
        /// <summary>
        /// This holds the item's Pressed flag from the last draw and changes only there or in
        /// OnClick. OnClick checks this copy, not the item.
        /// </summary>
        public bool IsPressed { get; set; }
        /// <summary>
        /// Title goes straight to the label, so it only works after CreateControl has set
        /// _textView.
        /// </summary>
        public string Title { get => _textView.Text; set => _textView.Text = value; }
        private void InitControl(IAttributeSet attrs)
        {
            var typedArray = Context.ObtainStyledAttributes(attrs, Resource.Styleable.pressable_frame);
            SelectedColor = typedArray.GetColor(Resource.Styleable.pressable_frame_selected_background_color, Color.White);
            UnSelectedColor = typedArray.GetColor(Resource.Styleable.pressable_frame_unselected_background_color, Color.White);
            SelectedTextColor = typedArray.GetColor(Resource.Styleable.pressable_frame_selected_text_color, Color.White);
            UnSelectedTextColor = typedArray.GetColor(Resource.Styleable.pressable_frame_unselected_text_color, Color.White);
            SelectedBorderColor = typedArray.GetColor(Resource.Styleable.pressable_frame_selected_border_color, Color.White);
            UnSelectedBorderColor = typedArray.GetColor(Resource.Styleable.pressable_frame_unselected_border_color, Color.White);

            // Mutate gives this tile its own drawable state, so recoloring one tile does not
            // change other views built from the same resource.
            var drawableContainer = (LayerDrawable)Context.GetDrawable(Resource.Drawable.pressable_frame).Mutate();
            _background = (GradientDrawable)drawableContainer.FindDrawableByLayerId(Resource.Id.pressable_background);
            SetGravity(GravityFlags.Center);

            CreateControl();

            // Unsubscribing first keeps a repeated InitControl from attaching the handler twice.
            Click -= OnClick;
            Click += OnClick;
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);
            // The gravity is reset to center after every draw, which overrides any other value set
            // since construction.
            SetGravity(GravityFlags.Center);
            ForegroundGravity = GravityFlags.Center;
        }

        protected virtual void CreateControl()
        {
            // Inflating with this as the root attaches the layout's children to this tile and
            // returns the tile, so the lookups below search within it.
            var layout = View.Inflate(Context, Resource.Layout.fragment_pressable_frame, this);
            _frame = layout.FindViewById<FrameLayout>(Resource.Id.container);
            _textView = layout.FindViewById<TextView>(Resource.Id.text_view);
        }

        /// <summary>
        /// For example, an item with Value "B" and Pressed true shows "B" with the SelectedColor
        /// fill, the SelectedBorderColor stroke and the SelectedTextColor text. A null item returns
        /// early and leaves the previous drawing in place.
        /// </summary>
        public virtual void DrawPressable(IPressable item)
        {
            if (item == null)
            {
                return;
            }

            Item = item;
            Title = item.Value;
            IsPressed = item.Pressed;

            // Colored items override the XML colors; ParseColor throws on a null or malformed
            // color string.
            if (item is IColoredPressable pressable)
            {
                SelectedColor = Color.ParseColor(pressable.SelectedBackgroundColor);
                UnSelectedColor = Color.ParseColor(pressable.UnSelectedBackgroundColor);
                SelectedBorderColor = Color.ParseColor(pressable.SelectedBorderColor);
                UnSelectedBorderColor = Color.ParseColor(pressable.UnSelectedBorderColor);
                SelectedTextColor = Color.ParseColor(pressable.SelectedTextColor);
                UnSelectedTextColor = Color.ParseColor(pressable.UnSelectedTextColor);
            }

            _background.SetColor((int)(IsPressed ? SelectedColor : UnSelectedColor));
            // The border is always 2 pixels wide, not density-scaled.
            _background.SetStroke(2, IsPressed ? SelectedBorderColor : UnSelectedBorderColor);
            _frame.SetBackground(_background);
            _textView.SetTextColor(IsPressed ? SelectedTextColor : UnSelectedTextColor);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The handler is detached only on managed disposal; the finalizer path leaves the
                // event alone.
                Click -= OnClick;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// A pressed tile ignores taps, so a tap can select but never deselect; deselection happens
        /// only through the adapter.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            if (!IsEnabled)
            {
                return;
            }

            if (IsPressed)
            {
                return;
            }

            // The model flag is set before the command and callback run, so both see the item as
            // pressed.
            Item.Pressed = !IsPressed;
            IsPressed = !IsPressed;

            // The command receives a null parameter. The callback call below is null-conditional,
            // so a tile used without an adapter can still be tapped.
            Item.Command?.Execute(null);
            OnClicked?.Invoke(Item);
        }
    }
}
