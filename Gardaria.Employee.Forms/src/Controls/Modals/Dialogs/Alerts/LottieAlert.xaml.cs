/*
 * Gives a Lottie-based alert four bindable properties, each paired with a static change callback
 * that casts the bindable back to LottieAlert and pushes the new value straight into a
 * XAML-generated control. The animation name and its width and height requests go to LottieView,
 * and the title goes to TitleLabel. Values flow one way, from property to control, and nothing
 * reads back from the controls. The CLR properties near the end only wrap GetValue and SetValue,
 * so both setting them and binding them run the same callbacks.
 */
using Xamarin.Forms;
namespace Gardaria.Employee.Forms.Controls.Modals.Dialogs.Alerts
{
    public partial class LottieAlert
    {
        public static BindableProperty ImageNameProperty =
            BindableProperty.Create("ImageName", typeof(string), typeof(LottieAlert), string.Empty, propertyChanged: OnImageNamePropertyChanged);
        static void OnImageNamePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var alert = (LottieAlert)bindable;
            // The string becomes the view's animation source. Because the default is empty, this
            // runs only once a different name is set.
            alert.LottieView.Animation = (string)newValue;
        }
        public static BindableProperty ImageWidthProperty =
            BindableProperty.Create("ImageWidth", typeof(int), typeof(LottieAlert), default(int?), propertyChanged: OnImageWidthPropertyChanged);
        static void OnImageWidthPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var alert = (LottieAlert)bindable;
            // Width and height become size requests only, so the surrounding layout can still
            // limit the final size.
            alert.LottieView.WidthRequest = (int)newValue;
        }
        public static BindableProperty ImageHeightProperty =
            BindableProperty.Create("ImageHeight", typeof(int), typeof(LottieAlert), default(int?), propertyChanged: OnImageHeightPropertyChanged);
        static void OnImageHeightPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var alert = (LottieAlert)bindable;
            alert.LottieView.HeightRequest = (int)newValue;
        }
        public static BindableProperty TitleTextProperty =
            BindableProperty.Create("Title", typeof(string), typeof(LottieAlert), string.Empty, propertyChanged: OnTitlePropertyChanged);
        static void OnTitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var alert = (LottieAlert)bindable;
            alert.TitleLabel.Text = (string)newValue;
        }
        public string Title
        {
            get => (string)GetValue(TitleTextProperty);
            set => SetValue(TitleTextProperty, value);
        }
        public string ImageName
        {
            get => (string)GetValue(ImageNameProperty);
            set => SetValue(ImageNameProperty, value);
        }
        public int ImageWidth
        {
            get => (int)GetValue(ImageWidthProperty);
            set => SetValue(ImageWidthProperty, value);
        }
        public int ImageHeight
        {
            get => (int)GetValue(ImageHeightProperty);
            set => SetValue(ImageHeightProperty, value);
        }
        public LottieAlert()
        {
            InitializeComponent();
        }
    }
}
