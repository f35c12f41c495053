/*
 * Adds an SVG image to the right of a SectionContainer header, driven by an image-name property
 * and a visibility flag. Each property has a change callback that also reads the other, so either
 * order of setting them ends the same way: the image is shown once the name is non-empty and the
 * flag is true. Clearing the name hides the image whatever the flag says.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Layouts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SectionContainerWithImage : SectionContainer
    {
        /// <summary>
        /// Two-way string naming the SVG to show, null by default; it starts hidden until a name
        /// arrives.
        /// </summary>
        public static readonly BindableProperty HeaderRightImageProperty = BindableProperty.Create(nameof(HeaderRightImage), typeof(string),
                              typeof(SectionContainerWithImage), null, BindingMode.TwoWay, propertyChanged: OnHeaderRightImagePropertyChanged);

        /// <summary>
        /// False by default, so the image stays hidden until this flag is turned on.
        /// </summary>
        public static readonly BindableProperty HeaderRightImageIsVisibleProperty = BindableProperty.Create(nameof(HeaderRightImageIsVisible), typeof(bool),
                      typeof(SectionContainerWithImage), false, BindingMode.TwoWay, propertyChanged: OnHeaderRightImageIsVisiblePropertyChanged);

        public string HeaderRightImage
        {
            get => (string)GetValue(HeaderRightImageProperty);
            set => SetValue(HeaderRightImageProperty, value);
        }

        public bool HeaderRightImageIsVisible
        {
            get => (bool)GetValue(HeaderRightImageIsVisibleProperty);
            set => SetValue(HeaderRightImageIsVisibleProperty, value);
        }

        public SectionContainerWithImage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Example: with the flag true, setting "x" shows the control and sets SvgName to "x". With
        /// the flag false, SvgName is set but IsVisible is left unchanged.
        /// </summary>
        private static void OnHeaderRightImagePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var sectionContainer = (SectionContainerWithImage)bindable;

            // A null or empty name hides the control and returns early, so SvgName keeps its
            // previous value.
            if (newValue == null || string.IsNullOrEmpty(newValue as string))
            {
                sectionContainer.HeaderRightImageControl.IsVisible = false;
                return;
            }

            //show the container header right image only if property HeaderRightImageIsVisible is set, so we can toggle it on and off
            if (sectionContainer.HeaderRightImageIsVisible)
            {
                sectionContainer.HeaderRightImageControl.IsVisible = true;
            }

            if (!string.IsNullOrEmpty(newValue.ToString()))
            {
                ((SectionContainerWithImage)bindable).HeaderRightImageControl.SvgName = newValue.ToString();
            };
        }

        /// <summary>
        /// Applies the flag only when an image name is already set. Otherwise the image-name
        /// callback reads the flag later.
        /// </summary>
        static void OnHeaderRightImageIsVisiblePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var sectionContainer = (SectionContainerWithImage)bindable;

            // The pattern binds the new flag value to hidden, so true makes the image visible and
            // false hides it.
            if (newValue != null
                && newValue is bool hidden
                && !string.IsNullOrEmpty(sectionContainer.HeaderRightImage))
            {
                sectionContainer.HeaderRightImageControl.IsVisible = hidden;
            }
        }
    }
}
