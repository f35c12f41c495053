/*
 * Question dialog built on BaseModal with a left and a right button, whose text and command are
 * exposed as bindable properties. Each change callback casts the bindable back to
 * BaseQuestionDialog and writes the new value onto LeftButton or RightButton from the XAML. The
 * buttons pick up a value only once a property is set to something different from its current
 * value, since defaults do not fire the callbacks.
 */
using System.Windows.Input;
using Gardaria.Employee.Forms.Controls.Material;
using Gardaria.Employee.Forms.Controls.Modals.Base;
using Gardaria.Employee.Forms.Controls.Modals.Dialogs.Alerts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs.Base
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseQuestionDialog : BaseModal
    {
        public BaseQuestionDialog() 
        {
            // Must run before any property callback can reach LeftButton or RightButton, because
            // those XAML fields are assigned here.
            InitializeComponent();
        }

        /// <summary>
        /// Label of the right button; it is empty by default, and since the default fires no
        /// callback, the button keeps whatever text it already has until this is set.
        /// </summary>
        public static BindableProperty ButtonRightTextProperty =
            BindableProperty.Create(nameof(ButtonRightText), typeof(string), typeof(BaseQuestionDialog), string.Empty,
                BindingMode.TwoWay, propertyChanged: OnButtonRightTextPropertyChanged);

        public string ButtonRightText
        {
            get => (string)GetValue(ButtonRightTextProperty);
            set => SetValue(ButtonRightTextProperty, value);
        }

        /// <summary>
        /// Command run by the right button; the null default leaves RightButton.Command untouched,
        /// while setting it back to null later clears the button's command.
        /// </summary>
        public static BindableProperty ButtonRightCommandProperty =
            BindableProperty.Create(nameof(ButtonRightCommand), typeof(ICommand), typeof(BaseQuestionDialog), null,
                BindingMode.TwoWay, propertyChanged: OnButtonRightCommandPropertyChanged);

        public ICommand ButtonRightCommand
        {
            get => (ICommand)GetValue(ButtonRightCommandProperty);
            set => SetValue(ButtonRightCommandProperty, value);
        }

        /// <summary>
        /// Same pattern as the right button, targeting LeftButton.Text.
        /// </summary>
        public static BindableProperty ButtonLeftTextProperty =
            BindableProperty.Create(nameof(ButtonLeftText), typeof(string), typeof(BaseQuestionDialog), string.Empty,
                BindingMode.TwoWay, propertyChanged: OnButtonLeftTextPropertyChanged);

        public string ButtonLeftText
        {
            get => (string)GetValue(ButtonLeftTextProperty);
            set => SetValue(ButtonLeftTextProperty, value);
        }

        public static BindableProperty ButtonLeftCommandProperty =
            BindableProperty.Create(nameof(ButtonLeftCommand), typeof(ICommand), typeof(BaseQuestionDialog), null,
                BindingMode.TwoWay, propertyChanged: OnButtonLeftCommandPropertyChanged);

        public ICommand ButtonLeftCommand
        {
            get => (ICommand)GetValue(ButtonLeftCommandProperty);
            set => SetValue(ButtonLeftCommandProperty, value);
        }

        /// <summary>
        /// The bindable argument is the dialog whose property changed, so each static callback
        /// casts it back to its owning type to reach that instance's buttons.
        /// </summary>
        private static void OnButtonLeftTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dialog = (BaseQuestionDialog)bindable;
            dialog.LeftButton.Text = (string)newValue;
        }

        private static void OnButtonLeftCommandPropertyChanged(BindableObject bindable, object oldValue,
            object newValue)
        {
            var dialog = (BaseQuestionDialog)bindable;
            // A button given a command follows that command's CanExecute for its enabled state, so
            // the caller controls when the left choice is available.
            dialog.LeftButton.Command = (ICommand)newValue;
        }

        private static void OnButtonRightTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dialog = (BaseQuestionDialog)bindable;
            dialog.RightButton.Text = (string)newValue;
        }

        private static void OnButtonRightCommandPropertyChanged(BindableObject bindable, object oldValue,
            object newValue)
        {
            var dialog = (BaseQuestionDialog)bindable;
            // Mirrors the left-button callback for RightButton; the text and the command are
            // written independently, in whatever order they are set.
            dialog.RightButton.Command = (ICommand)newValue;
        }
    }
}
