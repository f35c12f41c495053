/*
 * Keeps an alert's title in a bindable property whose change callback copies each new string into
 * the XAML-generated TitleLabel, so bindings and direct assignments both update the shown text.
 */
using Xamarin.Forms;
namespace Gardaria.Employee.Forms.Controls.Modals.Dialogs.Alerts
{
    public partial class ImageTitleAlert
    {
        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }
        static readonly BindableProperty TitleProperty =
            BindableProperty.Create("Title", typeof(string), typeof(TitleAlert), string.Empty, propertyChanged: OnTitlePropertyChanged);
        static void OnTitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var alert = (ImageTitleAlert)bindable;
            alert.TitleLabel.Text = (string)newValue;
        }
        /// <summary>
        /// InitializeComponent creates TitleLabel, which the change callback writes to.
        /// </summary>
        public ImageTitleAlert()
        {
            InitializeComponent();
        }
    }
}
