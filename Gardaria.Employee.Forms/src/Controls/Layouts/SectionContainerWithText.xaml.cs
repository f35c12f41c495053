/*
 * Adds a text label, RightLabel, to the right of a SectionContainer header. Four bindable
 * properties (text, size, visibility and font attributes) are each copied onto the label by their
 * own change callback. These callbacks run only when a value changes, so the defaults are not
 * pushed to the label by them. Unlike the image variant, the label's visibility here does not
 * depend on whether text is present.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Layouts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SectionContainerWithText : SectionContainer
    {
        /// <summary>
        /// Null by default; the callback copies the value's ToString result into the label.
        /// </summary>
        public static readonly BindableProperty HeaderRightTextProperty = BindableProperty.Create(nameof(HeaderRightText), typeof(string),
                              typeof(SectionContainerWithImage), null, BindingMode.TwoWay, propertyChanged: OnHeaderRightTextPropertyChanged);

        /// <summary>
        /// Whole-number font size, 16 by default, converted into the label's double FontSize.
        /// </summary>
        public static readonly BindableProperty HeaderRightTextSizeProperty = BindableProperty.Create(nameof(HeaderRightTextSize), typeof(int),
                              typeof(SectionContainerWithImage), 16, BindingMode.TwoWay, propertyChanged: OnHeaderRightTextSizePropertyChanged);

        /// <summary>
        /// False by default; the callback sets the label's visibility directly.
        /// </summary>
        public static readonly BindableProperty HeaderRightTextIsVisibleProperty = BindableProperty.Create(nameof(HeaderRightTextIsVisible), typeof(bool),
                              typeof(SectionContainerWithImage), false, BindingMode.TwoWay, propertyChanged: OnHeaderRightTextIsVisiblePropertyChanged);

        /// <summary>
        /// Font attributes for the label, bold by default.
        /// </summary>
        public static readonly BindableProperty HeaderRightTextFontAttributeProperty = BindableProperty.Create("HeaderHeight", typeof(FontAttributes),
                              typeof(SectionContainerWithText), FontAttributes.Bold, BindingMode.TwoWay, propertyChanged: OnHeaderRightTextFontAttributePropertyChanged);

        public string HeaderRightText
        {
            get => (string)GetValue(HeaderRightTextProperty);
            set => SetValue(HeaderRightTextProperty, value);
        }

        public int HeaderRightTextSize
        {
            get => (int)GetValue(HeaderRightTextSizeProperty);
            set => SetValue(HeaderRightTextSizeProperty, value);
        }

        public bool HeaderRightTextIsVisible
        {
            get => (bool)GetValue(HeaderRightTextIsVisibleProperty);
            set => SetValue(HeaderRightTextIsVisibleProperty, value);
        }

        public FontAttributes HeaderRightTextFontAttribute
        {
            get => (FontAttributes)GetValue(HeaderRightTextFontAttributeProperty);
            set => SetValue(HeaderRightTextFontAttributeProperty, value);
        }

        public SectionContainerWithText()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null value sets the label text to null, clearing it.
        /// </summary>
        private static void OnHeaderRightTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((SectionContainerWithText)bindable).RightLabel.Text = newValue?.ToString();
        }

        /// <summary>
        /// A null value falls back to false, hiding the label.
        /// </summary>
        private static void OnHeaderRightTextIsVisiblePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((SectionContainerWithText)bindable).RightLabel.IsVisible = newValue != null ? (bool)newValue : false;
        }

        /// <summary>
        /// Example: setting 20 gives a FontSize of 20.0; a null value falls back to 0.
        /// </summary>
        private static void OnHeaderRightTextSizePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((SectionContainerWithText)bindable).RightLabel.FontSize = newValue != null ? (int)newValue : 0;
        }

        /// <summary>
        /// Cast directly, so combined flags such as Bold|Italic are applied as they are.
        /// </summary>
        private static void OnHeaderRightTextFontAttributePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((SectionContainerWithText)bindable).RightLabel.FontAttributes = (FontAttributes)newValue;
        }
    }
}
