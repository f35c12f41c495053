/*
 * Renders a pressable label frame whose text, font size and pressed styling are applied to its own
 * SimButtonText label and SvgImage. It overrides PressableLabelFrame's change actions, and the
 * pressed action swaps text color, weight and image visibility between an enabled and a disabled
 * look.
 */
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Controls.Reporting.Sim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimPressableLabelImageFrame : PressableLabelFrame
    {
        /// <summary>
        /// Defaults to true and has no change callback, so a new value only takes effect at the
        /// next pressed change.
        /// </summary>
        public static readonly BindableProperty ShowImageProperty =
            BindableProperty.Create(nameof(ShowImage), typeof(bool), typeof(SimPressableLabelImageFrame), true, BindingMode.TwoWay, propertyChanged: null);

        public bool ShowImage
        {
            get => (bool)GetValue(ShowImageProperty);
            set => SetValue(ShowImageProperty, value);
        }

        public SimPressableLabelImageFrame()
        {
            InitializeComponent();
        }

        public override void OnTextChangedAction(BindableObject bindable, object oldValue, object newValue)
        {
            ((SimPressableLabelImageFrame)bindable).SimButtonText.Text = (string)newValue;
        }

        /// <summary>
        /// The new value must be a boxed int; a double would fail the cast.
        /// </summary>
        public override void OnFontSizeChangedAction(BindableObject bindable, object oldValue, object newValue)
        {
            ((SimPressableLabelImageFrame)bindable).SimButtonText.FontSize = (int)newValue;
        }

        public override void OnPressedChangedAction(BindableObject bindable, object oldValue, object newValue)
        {
            // Base pressed handling runs before the styling below.
            base.OnPressedChangedAction(bindable, oldValue, newValue);
            var svgControl = (SimPressableLabelImageFrame)bindable;

            // The value is parsed from its text, so true becomes "True" and then true; null or
            // non-boolean text throws.
            if (System.Convert.ToBoolean(newValue.ToString()))
            {
                // The image shows only when pressed and ShowImage is true.
                svgControl.SvgImage.IsVisible = svgControl.ShowImage;
                // Color.FromHex parses the hex string held in EnabledTextColor.
                svgControl.SimButtonText.TextColor = Color.FromHex(svgControl.EnabledTextColor);
                svgControl.SimButtonText.FontAttributes = FontAttributes.Bold;
            }
            else
            {
                svgControl.SvgImage.IsVisible = false;
                svgControl.SimButtonText.TextColor = Color.FromHex(svgControl.DisabledTextColor);
                svgControl.SimButtonText.FontAttributes = FontAttributes.None;
            }
        }
    }
}
