/*
 * Adds a title to the message question dialog. Title is a bindable property whose change callback
 * copies each new string into the TitleLabel element from XAML, so setting it in code, in XAML or
 * through a binding updates the heading shown.
 */
using Gardaria.Employee.Forms.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageAlertQuestionDialog : MessageQuestionDialog
    {
        /// <summary>
        /// It uses an empty-string default and two-way binding. The callback runs only when the
        /// value changes, so a dialog that never sets Title keeps the text its XAML gives
        /// TitleLabel.
        /// </summary>
        public static BindableProperty TitleTextProperty = BindableProperty.Create(
                                                              propertyName: "Title",
                                                              returnType: typeof(string),
                                                              declaringType: typeof(TitleQuestionDialog),
                                                              defaultValue: string.Empty,
                                                              defaultBindingMode: BindingMode.TwoWay,
                                                              propertyChanged: OnTitlePropertyChanged);

        public ImageAlertQuestionDialog()
        {
            InitializeComponent();
        }

        public string Title
        {
            get { return (string)GetValue(TitleTextProperty); }
            set { SetValue(TitleTextProperty, value); }
        }

        /// <summary>
        /// The new value goes to the label without any check, so setting Title to null clears the
        /// label's text.
        /// </summary>
        private static void OnTitlePropertyChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            (bindable as ImageAlertQuestionDialog).TitleLabel.Text = (string)newValue;
        }
    }
}
