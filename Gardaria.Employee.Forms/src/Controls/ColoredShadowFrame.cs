/*
 * A Frame that carries a shadow colour and a shadow opacity as bindable properties, so XAML,
 * styles and bindings can set them; the shown code only stores the two values.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls
{
    public class ColoredShadowFrame : Frame
    {
        /// <summary>
        /// Both wrappers read and write through the static bindable properties below.
        /// </summary>
        public Color ShadowColor
        {
            get => (Color)GetValue(ShadowColorProperty);
            set => SetValue(ShadowColorProperty, value);
        }

        public double ShadowOpacity
        {
            get => (double)GetValue(ShadowOpacityProperty);
            set => SetValue(ShadowOpacityProperty, value);
        }

        public static BindableProperty ShadowColorProperty = BindableProperty.Create(nameof(ShadowOpacity), typeof(Color), typeof(ColoredShadowFrame));
        public static BindableProperty ShadowOpacityProperty = BindableProperty.Create(nameof(ShadowOpacity), typeof(double), typeof(ColoredShadowFrame));
    }
}
