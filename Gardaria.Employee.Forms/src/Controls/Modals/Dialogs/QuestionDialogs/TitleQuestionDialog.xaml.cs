/*
 * Exposes a title and its horizontal alignment as bindable properties on the message question
 * dialog. Setters and bindings go through SetValue, and each static change callback casts the
 * bindable back to this dialog to copy the new value onto TitleLabel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs
{
    public partial class TitleQuestionDialog : MessageQuestionDialog
    {
        /// <summary>
        /// Registered under the name Title with an empty default. The callback fires only on an
        /// actual change, so assigning an empty string to a new dialog leaves TitleLabel's text
        /// untouched.
        /// </summary>
        public static BindableProperty TitleTextProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(TitleQuestionDialog), string.Empty, BindingMode.OneWay, propertyChanged: OnTitlePropertyChanged);
        public static BindableProperty HorizontalTextAlignmentProperty = BindableProperty.Create(nameof(HorizontalTextAlignment), typeof(TextAlignment), typeof(TitleQuestionDialog), TextAlignment.Center, BindingMode.OneWay, propertyChanged: OnHorizontalTextAlignmentPropertyChanged);

        public TitleQuestionDialog() => this.InitializeComponent();

        public string Title
        {
            get => (string) this.GetValue(TitleQuestionDialog.TitleTextProperty);
            set => this.SetValue(TitleQuestionDialog.TitleTextProperty, value);
        }

        public TextAlignment HorizontalTextAlignment
        {
            get => (TextAlignment) this.GetValue(TitleQuestionDialog.HorizontalTextAlignmentProperty);
            set => this.SetValue(TitleQuestionDialog.HorizontalTextAlignmentProperty, value);
        }

        private static void OnTitlePropertyChanged(
          BindableObject bindable,
          object oldValue,
          object newValue)
        {
            ((TitleQuestionDialog) bindable).TitleLabel.Text = (string) newValue;
        }

        /// <summary>
        /// With the default of Center, TitleLabel keeps its XAML alignment until a different value
        /// is set.
        /// </summary>
        private static void OnHorizontalTextAlignmentPropertyChanged(
          BindableObject bindable,
          object oldValue,
          object newValue)
        {
            ((TitleQuestionDialog) bindable).TitleLabel.HorizontalTextAlignment = (TextAlignment) newValue;
        }
    }
}
