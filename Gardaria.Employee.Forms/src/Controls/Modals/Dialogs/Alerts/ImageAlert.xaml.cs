/*
 * Extends the message alert with an SVG image whose name, resource assembly, width and height are
 * bindable properties. Each property's change callback casts the bindable back to ImageAlert and
 * copies the new value onto the SvgImage element created by the XAML. A callback runs only when a
 * property is set to a value different from its current one, so the defaults alone never reach
 * SvgImage.
 */
using Gardaria.Employee.Forms.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Modals.Dialogs.Alerts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageAlert : MessageAlert
    {
        public ImageAlert()
        {
            InitializeComponent();
            // Message text in an image alert is centered.
            HorizontalMessageAligment = TextAlignment.Center;
        }

        /// <summary>
        /// Name of the SVG to show; it is forwarded to SvgImage.SvgName together with
        /// ImageAssembly, which is forwarded to SvgAssembly.
        /// </summary>
        public static BindableProperty ImageNameProperty =
            BindableProperty.Create(nameof(ImageName), typeof(string), typeof(ImageAlert), string.Empty,
                BindingMode.TwoWay, propertyChanged: OnImageNamePropertyChanged);

        public string ImageName
        {
            get => (string)GetValue(ImageNameProperty);
            set => SetValue(ImageNameProperty, value);
        }

        /// <summary>
        /// Defaults to ResourceAssembly.Core, but because a default does not raise the callback,
        /// SvgImage.SvgAssembly keeps its own value until ImageAssembly is assigned something else.
        /// </summary>
        public static BindableProperty ImageAssemblyProperty =
            BindableProperty.Create(nameof(ImageAssembly), typeof(ResourceAssembly), typeof(ImageAlert),
                ResourceAssembly.Core,
                BindingMode.TwoWay, propertyChanged: OnImageAssemblyPropertyChanged);

        public ResourceAssembly ImageAssembly
        {
            get => (ResourceAssembly)GetValue(ImageAssemblyProperty);
            set => SetValue(ImageAssemblyProperty, value);
        }

        private static void OnImageNamePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dialog = (ImageAlert)bindable;
            // Runs only after a value change, so an alert whose ImageName stays at the empty
            // default never writes to SvgImage.SvgName.
            dialog.SvgImage.SvgName = (string)newValue;
        }



        private static void OnImageAssemblyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dialog = (ImageAlert)bindable;
            dialog.SvgImage.SvgAssembly = (ResourceAssembly)newValue;
        }

        /// <summary>
        /// Written to SvgImage.WidthRequest, which asks the layout for a size rather than fixing
        /// one; ImageHeight does the same with HeightRequest.
        /// </summary>
        public static BindableProperty ImageWidthProperty =
            BindableProperty.Create(nameof(ImageWidth), typeof(int), typeof(ImageAlert), null,
                BindingMode.TwoWay, propertyChanged: OnImageWidthPropertyChanged);

        public int ImageWidth
        {
            get => (int)GetValue(ImageWidthProperty);
            set => SetValue(ImageWidthProperty, value);
        }

        public static BindableProperty ImageHeightProperty =
            BindableProperty.Create(nameof(ImageHeight), typeof(int), typeof(ImageAlert), null,
                BindingMode.TwoWay, propertyChanged: OnImageHeightPropertyChanged);

        private static void OnImageWidthPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dialog = (ImageAlert)bindable;
            // The unboxed int widens implicitly to the double WidthRequest, so a value of 120
            // becomes 120.0.
            dialog.SvgImage.WidthRequest = (int)newValue;
        }

        private static void OnImageHeightPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dialog = (ImageAlert)bindable;
            dialog.SvgImage.HeightRequest = (int)newValue;
        }

        public int ImageHeight
        {
            get => (int)GetValue(ImageHeightProperty);
            set => SetValue(ImageHeightProperty, value);
        }
    }
}
