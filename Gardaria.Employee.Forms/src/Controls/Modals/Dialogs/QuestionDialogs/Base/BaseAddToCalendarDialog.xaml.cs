/*
 * Builds a question dialog whose title text, title alignment and body view are set through
 * bindable properties. Each property's change callback copies the new value straight onto an
 * element declared in the XAML: the title label or the body container. Values reach the screen
 * only through these callbacks, and only after InitializeComponent has created those elements.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.Reporting.Common;

namespace Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs.Base
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseAddToCalendarDialog : BaseQuestionDialog
    {
        #region Public Properties

        /// <summary>
        /// The body view is stored here, and OnBodyChanged places it into the AddToCalendarBody
        /// container.
        /// </summary>
        public static BindableProperty AddToCalendarContentProperty =
            BindableProperty.Create(
                nameof(AddToClalendarBodyContent),
                typeof(View),
                typeof(BaseAddToCalendarDialog),
                null,
                BindingMode.OneWay,
                null, OnBodyChanged);

        public View AddToClalendarBodyContent
        {
            get => (View)GetValue(AddToCalendarContentProperty);
            set => SetValue(AddToCalendarContentProperty, value);
        }

        /// <summary>
        /// Xamarin.Forms raises propertyChanged only when the value actually changes, so the empty
        /// default never reaches TitleLabel. The label keeps its XAML text until Title is set to a
        /// different value.
        /// </summary>
        public static BindableProperty TitleTextProperty =
            BindableProperty.Create(
                nameof(Title),
                typeof(string),
                typeof(BaseAddToCalendarDialog),
                string.Empty,
                BindingMode.OneWay,
                null, OnTitlePropertyChanged);

        public string Title
        {
            get => (string)GetValue(TitleTextProperty);
            set => SetValue(TitleTextProperty, value);
        }

        /// <summary>
        /// As with the title, the Center default is not applied to TitleLabel. The label keeps its
        /// XAML alignment until a value other than Center is set.
        /// </summary>
        public static BindableProperty HorizontalTextAlignmentProperty =
            BindableProperty.Create(
                nameof(HorizontalTextAlignment),
                typeof(TextAlignment),
                typeof(BaseAddToCalendarDialog), TextAlignment.Center,
                BindingMode.OneWay,
                null, OnHorizontalTextAlignmentPropertyChanged);

        public TextAlignment HorizontalTextAlignment
        {
            get => (TextAlignment)GetValue(HorizontalTextAlignmentProperty);
            set => SetValue(HorizontalTextAlignmentProperty, value);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// This must run before any property is set, because the change callbacks reach TitleLabel
        /// and AddToCalendarBody.
        /// </summary>
        public BaseAddToCalendarDialog()
        {
            InitializeComponent();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Setting the body to null clears the container's content.
        /// </summary>
        private static void OnBodyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((BaseAddToCalendarDialog)bindable).AddToCalendarBody.Content = (View)newValue;
        }

        private static void OnTitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((BaseAddToCalendarDialog)bindable).TitleLabel.Text = (string)newValue;
        }

        private static void OnHorizontalTextAlignmentPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((BaseAddToCalendarDialog)bindable).TitleLabel.HorizontalTextAlignment = (TextAlignment)newValue;
        }

        #endregion
    }
}
