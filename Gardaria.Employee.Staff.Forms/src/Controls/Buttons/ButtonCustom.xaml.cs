/*
 * Wraps a label, an activity indicator, an SVG image and a background container in one tappable
 * view. Each bindable property copies its new value onto one of those children in its change
 * callback, so the children stay in step with bindings. IsBusy swaps the label for a running
 * indicator, and the tap handler runs the bound async command only while the indicator is hidden.
 * Because Xamarin.Forms runs a change callback only when a value actually changes, a property left
 * at its default does not touch its child, and the child keeps the value it was given in the XAML.
 */
using FFImageLoading.Svg.Forms;
using MvvmCross.Commands;
using System;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Controls.Buttons
{
    public partial class ButtonCustom : ContentView
    {
        public static BindableProperty IsBusyProperty = BindableProperty.Create("IsBusy", typeof(bool), typeof(ButtonCustom), false, BindingMode.TwoWay,
        propertyChanged: IsBusyValueChanged);
        /// <summary>
        /// When busy, the indicator is shown and running and the label is hidden. When idle, it is
        /// the other way round. OnButtonTapped reads the indicator's visibility, so this callback
        /// is also what blocks taps while busy.
        /// </summary>
        private static void IsBusyValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ButtonCustom)bindable).activityIndicator.IsVisible = (bool)newValue;
            ((ButtonCustom)bindable).activityIndicator.IsRunning = (bool)newValue;

            ((ButtonCustom)bindable).LabelText.IsVisible = !((bool)newValue);
        }
        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        // LabelButtonText
        public static BindableProperty LabelButtonTextProperty = BindableProperty.Create("LabelButtonText", typeof(string), typeof(ButtonCustom), null, BindingMode.TwoWay,
        propertyChanged: LabelButtonTextValueChanged);
        /// <summary>
        /// A null text is passed to the label as is.
        /// </summary>
        private static void LabelButtonTextValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ButtonCustom)bindable).LabelText.Text = (string)newValue;
        }
        public string LabelButtonText
        {
            get { return (string)GetValue(LabelButtonTextProperty); }
            set { SetValue(LabelButtonTextProperty, value); }
        }

        // LabelButtonStyle
        public static readonly BindableProperty LabelButtonStyleProperty = BindableProperty.Create("LabelButtonStyle", typeof(Style), typeof(ButtonCustom), null, BindingMode.TwoWay,
        propertyChanged: LabelButtonStyleValueChanged);
        /// <summary>
        /// Replaces the label's whole Style. Properties set directly on the label, such as the text
        /// colour copied in by its own callback, still take precedence over setters in the style.
        /// </summary>
        private static void LabelButtonStyleValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ButtonCustom)bindable).LabelText.Style = (Style)newValue;
        }

        public Style LabelButtonStyle
        {
            get { return (Style)GetValue(LabelButtonStyleProperty); }
            set { SetValue(LabelButtonStyleProperty, value); }
        }

        // LabelButtonTextColor
        public static readonly BindableProperty LabelButtonTextColorProperty = BindableProperty.Create("LabelButtonTextColor", typeof(Color), typeof(ButtonCustom), Color.Black, BindingMode.TwoWay,
        propertyChanged: LabelButtonTextColorValueChanged);
        /// <summary>
        /// The default is black, but while it stays unchanged this callback does not run, so the
        /// label's initial colour comes from the XAML.
        /// </summary>
        private static void LabelButtonTextColorValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ButtonCustom)bindable).LabelText.TextColor = (Color)newValue;
        }
        public Color LabelButtonTextColor
        {
            get { return (Color)GetValue(LabelButtonTextColorProperty); }
            set { SetValue(LabelButtonTextColorProperty, value); }
        }

        // LabelButtonHorizontalOptions
        public static readonly BindableProperty LabelButtonHorizontalOptionsProperty = BindableProperty.Create("LabelButtonHorizontalOptions", typeof(LayoutOptions), typeof(ButtonCustom), LayoutOptions.Center, BindingMode.TwoWay,
        propertyChanged: LabelButtonHorizontalOptionsValueChanged);
        /// <summary>
        /// The default is Center, and the value is applied to the label's HorizontalOptions inside
        /// its parent layout.
        /// </summary>
        private static void LabelButtonHorizontalOptionsValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ButtonCustom)bindable).LabelText.HorizontalOptions = (LayoutOptions)newValue;
        }
        public LayoutOptions LabelButtonHorizontalOptions
        {
            get { return (LayoutOptions)GetValue(LabelButtonHorizontalOptionsProperty); }
            set { SetValue(LabelButtonHorizontalOptionsProperty, value); }
        }

        // ButtonBackground
        public static readonly BindableProperty ButtonBackgroundProperty = BindableProperty.Create("ButtonBackground", typeof(Color), typeof(ButtonCustom), Color.Yellow, BindingMode.TwoWay,
        propertyChanged: ButtonBackgroundValueChanged);
        /// <summary>
        /// The colour goes to the container behind the content, not to the label. The yellow
        /// default is not applied until a different value is set.
        /// </summary>
        private static void ButtonBackgroundValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ButtonCustom)bindable).ShadowFrameContainerName.BackgroundColor = (Color)newValue;
        }
        public Color ButtonBackground
        {
            get { return (Color)GetValue(ButtonBackgroundProperty); }
            set { SetValue(ButtonBackgroundProperty, value); }
        }

        // SvgImageButton
        public static readonly BindableProperty SvgImageButtonProperty = BindableProperty.Create("SvgImageButton", typeof(SvgImageSource), typeof(ButtonCustom), null, BindingMode.TwoWay,
        propertyChanged: SvgImageButtonValueChanged);
        /// <summary>
        /// A null source clears the image.
        /// </summary>
        private static void SvgImageButtonValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ButtonCustom)bindable).SvgArrowImage.Source = (SvgImageSource)newValue;
        }
        public SvgImageSource SvgImageButton
        {
            get { return (SvgImageSource)GetValue(SvgImageButtonProperty); }
            set { SetValue(SvgImageButtonProperty, value); }
        }

        // SvgImageButtonRotation
        public static readonly BindableProperty SvgImageButtonRotationProperty = BindableProperty.Create("SvgImageButtonRotation", typeof(double), typeof(ButtonCustom), Convert.ToDouble(0), BindingMode.TwoWay,
        propertyChanged: SvgImageButtonRotationValueChanged);
        /// <summary>
        /// Xamarin.Forms measures Rotation in degrees, so 180 turns the image around.
        /// </summary>
        private static void SvgImageButtonRotationValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ButtonCustom)bindable).SvgArrowImage.Rotation = (double)newValue;
        }
        public double SvgImageButtonRotation
        {
            get { return (double)GetValue(SvgImageButtonRotationProperty); }
            set { SetValue(SvgImageButtonRotationProperty, value); }
        }

        // Commands
        public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(IMvxAsyncCommand), typeof(ButtonCustom), null, BindingMode.TwoWay);

        public IMvxAsyncCommand Command
        {
            get { return (IMvxAsyncCommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public ButtonCustom()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Handles a tap on the view. When Command is null, the null-coalescing check yields true,
        /// and the later Execute call does nothing. When CanExecute returns false, or the indicator
        /// is visible because IsBusy is true, the tap is ignored.
        /// </summary>
        protected void OnButtonTapped(object sender, EventArgs args)
        {
            if (Command?.CanExecute() ?? true)
                if (!activityIndicator.IsVisible)
                {
                    // Execute is called without awaiting, so the handler returns at once. Taps are
                    // blocked during the work only if something sets IsBusy.
                    Command?.Execute();
                }
        }
    }
}
