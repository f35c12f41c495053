/*
 * A reusable tappable control built from a XAML layout with a frame, a label and an SVG image,
 * exposing its look and behaviour as bindable properties. Width and enabled state are the two
 * properties with change callbacks here, and those callbacks push new values straight into the
 * named inner elements. A tap runs the bound asynchronous MvvmCross command when it allows
 * execution. The inner elements are created by InitializeComponent, so the callbacks depend on
 * construction having finished.
 */
using System;
using Gardaria.Employee.Forms.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Svg.Forms;
using MvvmCross.Commands;

namespace Gardaria.Employee.Forms.Controls.Reporting.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ButtonCustom : ContentView
    {
        #region Propriedades Bindables

        /// <summary>
        /// Plain text for the label, defaulting to null; no change callback is registered on this
        /// property.
        /// </summary>
        public static BindableProperty LabelButtonTextProperty =
            BindableProperty.Create(
                nameof(LabelButtonText),
                typeof(string),
                typeof(ButtonCustom),
                defaultValue: null);

        /// <summary>
        /// Font size for the label, defaulting to 16.0 when nothing is bound.
        /// </summary>
        public static BindableProperty LabelButtonFontSizeProperty =
            BindableProperty.Create(
                nameof(LabelButtonFontSize),
                typeof(double),
                typeof(ButtonCustom),
                defaultValue: 16.0
            );

        public static BindableProperty LabelButtonStyleProperty =
            BindableProperty.Create(
                nameof(LabelButtonStyle),
                typeof(Style),
                typeof(ButtonCustom),
                defaultValue: null
            );

        /// <summary>
        /// Label colour, starting as black until a binding or setter supplies another value.
        /// </summary>
        public static BindableProperty LabelButtonTextColorProperty =
            BindableProperty.Create(
                nameof(LabelButtonTextColor),
                typeof(Color),
                typeof(ButtonCustom),
                defaultValue: Color.Black
            );

        public static BindableProperty LabelButtonHorizontalOptionsProperty =
            BindableProperty.Create(
                nameof(LabelButtonHorizontalOptions),
                typeof(LayoutOptions),
                typeof(ButtonCustom),
                defaultValue: LayoutOptions.Center
            );

        /// <summary>
        /// Starts at Double.MaxValue; every change is copied to the shadow frame's own WidthRequest
        /// through WidthValueChanged.
        /// </summary>
        public static BindableProperty WidthRequestProperty =
            BindableProperty.Create(
                nameof(WidthRequest),
                typeof(double),
                typeof(ButtonCustom),
                defaultValue: Double.MaxValue,
                propertyChanged: WidthValueChanged
            );

        /// <summary>
        /// Background fill for the button, defaulting to yellow.
        /// </summary>
        public static BindableProperty ButtonBackgroundProperty =
            BindableProperty.Create(
                nameof(ButtonBackground),
                typeof(Color),
                typeof(ButtonCustom),
                defaultValue: Color.Yellow
            );

        /// <summary>
        /// Border colour, transparent by default so no outline shows unless one is set.
        /// </summary>
        public static BindableProperty OutlineColorProperty =
            BindableProperty.Create(
                nameof(OutlineColor),
                typeof(Color),
                typeof(ButtonCustom),
                defaultValue: Color.Transparent
            );

        /// <summary>
        /// True by default; changes run ButtonEnabledValueChanged, which dims the inner elements
        /// instead of blocking taps.
        /// </summary>
        public static BindableProperty ButtonEnabledProperty =
            BindableProperty.Create(
                nameof(ButtonEnabled),
                typeof(bool),
                typeof(ButtonCustom),
                defaultValue: true,
                propertyChanged: ButtonEnabledValueChanged
            );

        /// <summary>
        /// SVG image shown on the button; when it stays null the enabled callback leaves the
        /// image's opacity alone.
        /// </summary>
        public static BindableProperty SvgImageButtonProperty =
            BindableProperty.Create(
                nameof(SvgImageButton),
                typeof(SvgImageSource),
                typeof(ButtonCustom),
                defaultValue: null
            );


        /// <summary>
        /// Rotation for the SVG image, with a default of 0.0 (no rotation).
        /// </summary>
        public static BindableProperty SvgImageButtonRotationProperty =
            BindableProperty.Create(
                nameof(SvgImageButtonRotation),
                typeof(double),
                typeof(ButtonCustom),
                defaultValue: Convert.ToDouble(0)
            );

        /// <summary>
        /// Async command run by OnButtonTapped; null means a tap has no effect.
        /// </summary>
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(
                nameof(Command),
                typeof(IMvxAsyncCommand),
                typeof(ButtonCustom),
                defaultValue: null
            );
        #endregion

        #region Propriedades

        /// <summary>
        /// Reads and writes WidthRequestProperty declared on this class, whose change callback
        /// resizes the shadow frame.
        /// </summary>
        public double WidthRequest
        {
            get { return (double)GetValue(WidthRequestProperty); }
            set { SetValue(WidthRequestProperty, value); }
        }

        public double LabelButtonFontSize
        {
            get { return (double)GetValue(LabelButtonFontSizeProperty); }
            set { SetValue(LabelButtonFontSizeProperty, value); }
        }

        public string LabelButtonText
        {
            get { return (string)GetValue(LabelButtonTextProperty); }
            set { SetValue(LabelButtonTextProperty, value); }
        }

        public Style LabelButtonStyle
        {
            get { return (Style)GetValue(LabelButtonStyleProperty); }
            set { SetValue(LabelButtonStyleProperty, value); }
        }

        public Color LabelButtonTextColor
        {
            get { return (Color)GetValue(LabelButtonTextColorProperty); }
            set { SetValue(LabelButtonTextColorProperty, value); }
        }

        public LayoutOptions LabelButtonHorizontalOptions
        {
            get { return (LayoutOptions)GetValue(LabelButtonHorizontalOptionsProperty); }
            set { SetValue(LabelButtonHorizontalOptionsProperty, value); }
        }

        public Color ButtonBackground
        {
            get { return (Color)GetValue(ButtonBackgroundProperty); }
            set { SetValue(ButtonBackgroundProperty, value); }
        }

        public Color OutlineColor
        {
            get { return (Color)GetValue(OutlineColorProperty); }
            set { SetValue(OutlineColorProperty, value); }
        }

        public bool ButtonEnabled
        {
            get { return (bool)GetValue(ButtonEnabledProperty); }
            set { SetValue(ButtonEnabledProperty, value); }
        }

        public SvgImageSource SvgImageButton
        {
            get { return (SvgImageSource)GetValue(SvgImageButtonProperty); }
            set { SetValue(SvgImageButtonProperty, value); }
        }

        public double SvgImageButtonRotation
        {
            get { return (double)GetValue(SvgImageButtonRotationProperty); }
            set { SetValue(SvgImageButtonRotationProperty, value); }
        }

        public IMvxAsyncCommand Command
        {
            get { return (IMvxAsyncCommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        #endregion

        #region Metodos Estaticos

        /// <summary>
        /// Each of these callbacks casts the bindable back to ButtonCustom and copies the new value
        /// onto one property of the label.
        /// </summary>
        private static void LabelButtonTextValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ButtonCustom)bindable).LabelText.Text = (string)newValue;
        }

        /// <summary>
        /// Resizes the outer frame, so a width of 200 set on the control becomes a 200 width
        /// request on ShadowFrameContainerName.
        /// </summary>
        private static void WidthValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ButtonCustom)bindable).ShadowFrameContainerName.WidthRequest = (double)newValue;
        }

        private static void LabelButtonStyleValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ButtonCustom)bindable).LabelText.Style = (Style)newValue;
        }

        private static void LabelButtonTextColorValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ButtonCustom)bindable).LabelText.TextColor = (Color)newValue;
        }

        private static void LabelButtonHorizontalOptionsValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ButtonCustom)bindable).LabelText.HorizontalOptions = (LayoutOptions)newValue;
        }

        /// <summary>
        /// Dims or restores the frame, the label and, when present, the SVG image as a single
        /// group.
        /// </summary>
        private static void ButtonEnabledValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The as cast yields a ButtonCustom because this callback is attached only to a
            // property owned by ButtonCustom.
            var button = bindable as ButtonCustom;

            if (newValue != oldValue)
            {
                // Enabled maps to full opacity 1.0 and disabled to half opacity 0.5, for example
                // false gives 0.5.
                button.ShadowFrameContainerName.Opacity = ((bool)newValue) ? 1.0 : 0.5;
                button.LabelText.Opacity = ((bool)newValue) ? 1.0 : 0.5;
                // The arrow image is faded only when an SVG source has been assigned; the frame
                // and label are faded either way.
                if (button.SvgImageButton != null)
                {
                    button.SvgArrowImage.Opacity = ((bool)newValue) ? 1.0 : 0.5;
                }                  
            }
        }
        #endregion

        public ButtonCustom()
        {
            // Creates the named elements from the XAML, and the change callbacks above read those
            // elements.
            InitializeComponent();
        }

        /// <summary>
        /// Tap handler for the button; it consults only Command and ignores the sender and the
        /// event arguments.
        /// </summary>
        protected void OnButtonTapped(object sender, EventArgs args)
        {
            // A null command makes the condition true through the null-coalescing fallback, and
            // the null-conditional Execute then does nothing, so the tap passes without error.
            if (Command?.CanExecute() ?? true)
            {
                Command?.Execute();
            }
        }
    }
}
