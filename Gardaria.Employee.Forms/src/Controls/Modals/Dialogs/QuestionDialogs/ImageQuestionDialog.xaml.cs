/*
 * Adds an SVG picture to the message question dialog. Four bindable properties describe it: name,
 * source assembly, width and height. Each change callback forwards the new value to one member of
 * the SvgImage element declared in XAML: the name to SvgName, the assembly to SvgAssembly, and the
 * width and height to WidthRequest and HeightRequest. The properties keep no state of their own.
 * The picture only reflects them after InitializeComponent has created SvgImage, and the
 * constructor does that before any caller or XAML can set a property.
 */
using Gardaria.Employee.Forms.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageQuestionDialog : MessageQuestionDialog
    {
        /// <summary>
        /// The default is an empty string and no callback fires for a default, so SvgImage receives
        /// no name until a caller sets ImageName.
        /// </summary>
        public static BindableProperty ImageNameProperty = BindableProperty.Create(
                                                           propertyName: "ImageName",
                                                           returnType: typeof(string),
                                                           declaringType: typeof(ImageQuestionDialog),
                                                           defaultValue: string.Empty,
                                                           defaultBindingMode: BindingMode.TwoWay,
                                                           propertyChanged: OnImageNamePropertyChanged);

        /// <summary>
        /// The default is ResourceAssembly.Core. Because the callback fires only on a change, this
        /// default is never forwarded to SvgImage; only callers that set a different value change
        /// SvgAssembly.
        /// </summary>
        public static BindableProperty ImageAssemblyProperty = BindableProperty.Create(
                                           propertyName: "ImageAssembly",
                                           returnType: typeof(ResourceAssembly),
                                           declaringType: typeof(ImageQuestionDialog),
                                           defaultValue: ResourceAssembly.Core,
                                           defaultBindingMode: BindingMode.TwoWay,
                                           propertyChanged: OnImageAssemblyPropertyChanged);

        /// <summary>
        /// The callback casts the new value to int and assigns it to WidthRequest, a size request
        /// in device-independent units. For example, setting ImageWidth to 48 asks the layout for a
        /// picture 48 units wide.
        /// </summary>
        public static BindableProperty ImageWidthProperty = BindableProperty.Create(
                                   propertyName: "ImageWidth",
                                   returnType: typeof(int),
                                   declaringType: typeof(ImageQuestionDialog),
                                   defaultValue: null,
                                   defaultBindingMode: BindingMode.TwoWay,
                                   propertyChanged: OnImageWidthPropertyChanged);

        /// <summary>
        /// It works the same way as ImageWidth but drives HeightRequest. Setting both to 48
        /// requests a 48 by 48 picture.
        /// </summary>
        public static BindableProperty ImageHeightProperty = BindableProperty.Create(
                                  propertyName: "ImageHeight",
                                  returnType: typeof(int),
                                  declaringType: typeof(ImageQuestionDialog),
                                  defaultValue: null,
                                  defaultBindingMode: BindingMode.TwoWay,
                                  propertyChanged: OnImageHeightPropertyChanged);

        public ImageQuestionDialog()
        {
            InitializeComponent();
        }

        public string ImageName
        {
            get { return (string)GetValue(ImageNameProperty); }
            set { SetValue(ImageNameProperty, value); }
        }

        public ResourceAssembly ImageAssembly
        {
            get { return (ResourceAssembly)GetValue(ImageAssemblyProperty); }
            set { SetValue(ImageAssemblyProperty, value); }
        }

        public int ImageWidth
        {
            get { return (int)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }

        public int ImageHeight
        {
            get { return (int)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }

        private static void OnImageNamePropertyChanged(
       BindableObject bindable,
       object oldValue,
       object newValue)
        {
            (bindable as ImageQuestionDialog).SvgImage.SvgName = (string)newValue;
        }

        /// <summary>
        /// The enum value passes through unchanged. SvgImage uses it together with SvgName to find
        /// the picture.
        /// </summary>
        private static void OnImageAssemblyPropertyChanged(
          BindableObject bindable,
          object oldValue,
          object newValue)
        {
            (bindable as ImageQuestionDialog).SvgImage.SvgAssembly = (ResourceAssembly)newValue;
        }

        private static void OnImageWidthPropertyChanged(
          BindableObject bindable,
          object oldValue,
          object newValue)
        {
            (bindable as ImageQuestionDialog).SvgImage.WidthRequest = (int)newValue;
        }

        private static void OnImageHeightPropertyChanged(
         BindableObject bindable,
         object oldValue,
         object newValue)
        {
            (bindable as ImageQuestionDialog).SvgImage.HeightRequest = (int)newValue;
        }
    }
}
