/*
 * Exposes bindable text and command properties for a dialog and copies each change straight into a
 * named element from its XAML: the description and see-more text go into labels, the button text
 * into the frame's label, and the command into a gesture. Each static property-changed callback
 * casts the bindable back to the dialog and writes the new value, so elements update only when a
 * value actually changes. The see-more text and the IsSeeMoreTextVisible toggle both set the
 * frame's visibility, so whichever is set last decides it.
 */
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Modals.Dialogs.Alerts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShowMoreDialog
    {
        /// <summary>
        /// The default is empty, so leaving Description unset never runs the callback, and
        /// DescriptionLabel keeps whatever text the XAML gives it.
        /// </summary>
        public static BindableProperty DescriptionTextProperty = BindableProperty.Create(
            nameof(Description),
            typeof(string),
            typeof(ShowMoreDialog),
            string.Empty,
            BindingMode.TwoWay,
            propertyChanged: OnDescriptionPropertyChanged);

        public string Plus => "alert-see-more-plus.svg";
        public string Description { get => (string)GetValue(DescriptionTextProperty); set => SetValue(DescriptionTextProperty, value); }

        public static BindableProperty SeeMoreTextProperty = BindableProperty.Create(
            nameof(SeeMore),
            typeof(string),
            typeof(ShowMoreDialog),
            string.Empty,
            BindingMode.TwoWay,
            propertyChanged: OnSeeMorePropertyChanged);

        public static BindableProperty SeeMoreButtonTextProperty = BindableProperty.Create(
            nameof(SeeMoreButtonText),
            typeof(string),
            typeof(ShowMoreDialog),
            string.Empty,
            BindingMode.TwoWay,
            propertyChanged: OnSeeMoreButtonTextPropertyChanged);

        public static BindableProperty SeeMoreButtonCommandProperty = BindableProperty.Create(
            nameof(SeeMoreButtonCommand),
            typeof(ICommand),
            typeof(ShowMoreDialog),
            null,
            BindingMode.TwoWay,
            propertyChanged: OnSeeMoreButtonCommandPropertyChanged);

        public string SeeMore { get => (string)GetValue(SeeMoreTextProperty); set => SetValue(SeeMoreTextProperty, value); }
        public string SeeMoreButtonText { get => (string)GetValue(SeeMoreButtonTextProperty); set => SetValue(SeeMoreButtonTextProperty, value); }
        public ICommand SeeMoreButtonCommand { get => (ICommand)GetValue(SeeMoreButtonCommandProperty); set => SetValue(SeeMoreButtonCommandProperty, value); }

        public bool IsSeeMoreTextVisible
        {
            get => SeeMoreLabel.IsVisible;
            // The label and frame are shown as opposites: true shows SeeMoreLabel and hides
            // SeeMoreFrame, while the getter reports only the label.
            set
            {
                SeeMoreLabel.IsVisible = value;
                SeeMoreFrame.IsVisible = !value;
            }
        }

        static void OnDescriptionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var alert = (ShowMoreDialog)bindable;
            alert.DescriptionLabel.Text = (string)newValue;
        }

        private static void OnSeeMorePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var alert = (ShowMoreDialog)bindable;
            alert.SeeMoreLabel.Text = (string)newValue;
            // A null or empty value hides the frame: "Read more" shows it and "" hides it,
            // whatever IsSeeMoreTextVisible was set to before.
            alert.SeeMoreFrame.IsVisible = !string.IsNullOrEmpty((string)newValue);
        }

        private static void OnSeeMoreButtonTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var alert = (ShowMoreDialog)bindable;
            alert.SeeMoreFrameLabel.Text = (string)newValue;
        }

        private static void OnSeeMoreButtonCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var alert = (ShowMoreDialog)bindable;
            // A null value clears the gesture's command, so a tap then runs no command.
            alert.SeeMoreGesture.Command = (ICommand)newValue;
        }

        public ShowMoreDialog()
        {
            InitializeComponent();
        }
    }
}
