using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common
{
    /// <summary>
    /// The app's label. Besides a plain Label it takes its size as a named size
    /// (<see cref="FontNamedSize"/>), which styles set per platform.
    /// </summary>
    public class ExLabel : Label
    {
        public static readonly BindableProperty FontNamedSizeProperty = BindableProperty.Create(nameof(FontNamedSize),
                                                                                                typeof(NamedSize),
                                                                                                typeof(ExLabel),
                                                                                                NamedSize.Default,
                                                                                                propertyChanged: OnFontNamedSizeChanged);

        /// <summary>
        /// Setting it sets FontSize to the platform's size of that name for a label.
        /// </summary>
        public NamedSize FontNamedSize
        {
            get => (NamedSize)GetValue(FontNamedSizeProperty);
            set => SetValue(FontNamedSizeProperty, value);
        }

        private static void OnFontNamedSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var label = (Label)bindable;
            label.FontSize = Device.GetNamedSize((NamedSize)newValue, label);
        }
    }
}
