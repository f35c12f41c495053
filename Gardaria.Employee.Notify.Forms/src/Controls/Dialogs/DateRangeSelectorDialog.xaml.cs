/*
 * A TitleQuestionDialog with a bindable Text property whose every change is copied into the
 * DialogText element declared in its XAML.
 */
using Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Controls.Dialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DateRangeSelectorDialog : TitleQuestionDialog
    {
        #region Public Properties

        /// <summary>
        /// Defaults to an empty string and binds one way, so the view model can set the text but
        /// the dialog never writes it back.
        /// </summary>
        public static BindableProperty TextProperty =
            BindableProperty.Create(
                nameof(Text),
                typeof(string),
                typeof(DateRangeSelectorDialog),
                string.Empty,
                BindingMode.OneWay,
                propertyChanged: OnTextPropertyChanged);

        public string Text
        {
            get => (string) GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        /// <summary>
        /// Casts the bindable back to this dialog and copies the new string into DialogText.
        /// </summary>
        private static void OnTextPropertyChanged(BindableObject bindable, object oldValue, object newValue) =>
            ((DateRangeSelectorDialog) bindable).DialogText.Text = (string) newValue;

        #endregion

        #region Constructors

        public DateRangeSelectorDialog()
        {
            // Creates DialogText from the XAML, so it must run before Text is set.
            InitializeComponent();
        }

        #endregion
    }
}
