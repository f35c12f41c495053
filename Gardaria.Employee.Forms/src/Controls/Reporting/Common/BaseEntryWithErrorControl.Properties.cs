using System;
using System.Collections.Generic;
using System.Linq;
using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Resources;
using MvvmCross.Commands;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Reporting.Common
{
    /// <summary>
    /// An underlined entry with a floating placeholder, icons on its right (check, password eye,
    /// next arrow) and, under the line, an error or a help text. The control is built in code
    /// (InitializeComponent); this part holds its named elements, the CLR side of its bindable
    /// properties and its behaviour.
    /// </summary>
    public partial class BaseEntryWithErrorControl
    {
        /// <summary>
        /// How long a message given to <see cref="ShowError"/> stays, in seconds: a normal error
        /// stays until replaced (0); the "too long" notice goes after three seconds.
        /// </summary>
        public enum ErrorType
        {
            Normal = 0,
            MaxLength = 3
        }

        public const string CheckImageFile = "check.svg";
        public const string PasswordImageFile = "login-password-eye.svg";

        #region Named elements

        private BaseEntryWithErrorControl @this;
        protected StackLayout ControlContainer;
        protected Label PlaceHolderLabel;
        protected RelativeLayout EntryRelative;
        protected ExLabel EntryLabel;
        protected BaseLineEntry EntryControl;
        protected StackLayout Buttons;
        protected SvgCachedImage CheckImage;
        protected SvgCachedImage PasswordImage;
        protected SvgImage NextImage;
        protected BoxView BoxViewLine;
        protected StackLayout ErrorHelpStack;
        protected Label ErrorLabel;
        protected Label HelpLabel;

        #endregion

        #region Fields

        protected string questionId;
        protected Action<string, string> result;
        protected Action<string, int> error;

        #endregion

        public BaseEntryWithErrorControl()
        {
            InitializeComponent();
            AddListeners();
            RereshControlConstraints(this);
        }

        /// <summary>
        /// Raised when the entry loses focus.
        /// </summary>
        public event EventHandler<FocusEventArgs> OnFocusLostEvent;

        #region Properties

        /// <summary>
        /// The inner entry.
        /// </summary>
        public Entry Entry => EntryControl;

        public string HelpText
        {
            get => (string)GetValue(HelpTextProperty);
            set => SetValue(HelpTextProperty, value);
        }

        public string ErrorText
        {
            get => (string)GetValue(ErrorTextProperty);
            set => SetValue(ErrorTextProperty, value);
        }

        public Keyboard KeyboardType
        {
            get => (Keyboard)GetValue(KeyboardTypeProperty);
            set => SetValue(KeyboardTypeProperty, value);
        }

        public Color PlaceholderColor
        {
            get => (Color)GetValue(PlaceholderColorProperty);
            set => SetValue(PlaceholderColorProperty, value);
        }

        public string PlaceholderText
        {
            get => (string)GetValue(PlaceholderTextProperty);
            set => SetValue(PlaceholderTextProperty, value);
        }

        public Color LineColor
        {
            get => (Color)GetValue(LineColorProperty);
            set => SetValue(LineColorProperty, value);
        }

        public Color LineColorFocused
        {
            get => (Color)GetValue(LineColorFocusedProperty);
            set => SetValue(LineColorFocusedProperty, value);
        }

        public Color LineColorError
        {
            get => (Color)GetValue(LineColorErrorProperty);
            set => SetValue(LineColorErrorProperty, value);
        }

        public string PlaceholderMask
        {
            get => (string)GetValue(PlaceholderMaskTextProperty);
            set => SetValue(PlaceholderMaskTextProperty, value);
        }

        public bool IsEntryFocused
        {
            get => (bool)GetValue(IsEntryFocusedProperty);
            set => SetValue(IsEntryFocusedProperty, value);
        }

        public bool IsReportingNavigationAvailable
        {
            get => (bool)GetValue(IsReportingNavigationAvailableProperty);
            set => SetValue(IsReportingNavigationAvailableProperty, value);
        }

        public bool IsReporting
        {
            get => (bool)GetValue(IsReportingProperty);
            set => SetValue(IsReportingProperty, value);
        }

        public EntryType EntryTypeValue
        {
            get => (EntryType)GetValue(EntryTypeValueProperty);
            set => SetValue(EntryTypeValueProperty, value);
        }

        public bool IsCheckIconVisible
        {
            get => (bool)GetValue(IsCheckIconVisibleProperty);
            set => SetValue(IsCheckIconVisibleProperty, value);
        }

        public bool IsNextIconVisible
        {
            get => (bool)GetValue(IsNextIconVisibleProperty);
            set => SetValue(IsNextIconVisibleProperty, value);
        }

        public bool IsPassword
        {
            get => (bool)GetValue(IsPasswordProperty);
            set => SetValue(IsPasswordProperty, value);
        }

        public bool IsPasswordIconVisible
        {
            get => (bool)GetValue(IsPasswordIconVisibleProperty);
            set => SetValue(IsPasswordIconVisibleProperty, value);
        }

        public bool IsEditable
        {
            get => (bool)GetValue(IsEditableProperty);
            set => SetValue(IsEditableProperty, value);
        }

        public bool IsLabel
        {
            get => (bool)GetValue(IsLabelProperty);
            set => SetValue(IsLabelProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public bool IsTextVisible
        {
            get => (bool)GetValue(IsTextVisibleProperty);
            set => SetValue(IsTextVisibleProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Color TextErrorColor
        {
            get => (Color)GetValue(TextErrorColorProperty);
            set => SetValue(TextErrorColorProperty, value);
        }

        public IMvxAsyncCommand CmdNext
        {
            get => (IMvxAsyncCommand)GetValue(CmdNextProperty);
            set => SetValue(CmdNextProperty, value);
        }

        public IMvxAsyncCommand CmdNextReporting
        {
            get => (IMvxAsyncCommand)GetValue(CmdNextReportingProperty);
            set => SetValue(CmdNextReportingProperty, value);
        }

        public bool DoValidations
        {
            get => (bool)GetValue(DoValidationsProperty);
            set => SetValue(DoValidationsProperty, value);
        }

        public bool NumberFlagDecimalKeyboard
        {
            get => (bool)GetValue(NumberFlagDecimalKeyboardProperty);
            set => SetValue(NumberFlagDecimalKeyboardProperty, value);
        }

        public bool IsMandatory
        {
            get => (bool)GetValue(IsMandatoryProperty);
            set => SetValue(IsMandatoryProperty, value);
        }

        /// <summary>
        /// The check icon's image (staff resources).
        /// </summary>
        public string CheckImagePath => CheckImageFile;

        /// <summary>
        /// The password icon's image (employee resources).
        /// </summary>
        public string PasswordImagePath => PasswordImageFile;

        #endregion

        #region Public methods

        /// <summary>
        /// A report question answered with this entry: each accepted text goes to
        /// <paramref name="result"/> as (text, questionId); <paramref name="parameters"/> set the
        /// entry's properties (or bind them, for values in braces).
        /// </summary>
        public static FieldControlBase CreateElement(string questionId, string question, bool isMandatory, Action<string, string> result, Dictionary<string, object> parameters, bool hasHelp = false, string help = null)
        {
            var control = new BaseEntryWithErrorControl
            {
                questionId = questionId,
                PlaceholderText = isMandatory ? $"{question}{asterisk}" : question,
                IsReporting = true,
                IsCheckIconVisible = false,
                IsNextIconVisible = false
            };
            control.AssignResult(result);
            control.AssignError(control.ShowError);

            var baseControl = new FieldControlBase(hasHelp, help);
            if (parameters == null)
            {
                baseControl.Container.Children.Add(control);
            }
            else
            {
                control.ProcessAttributtes(baseControl, control, parameters);
            }

            control.Entry.TextChanged += control.EntryControl_TextChangedReporting;
            return baseControl;
        }

        /// <summary>
        /// Shows <paramref name="message"/> under the line (nothing for null or empty). With
        /// <paramref name="secondsToHide"/> above 0 the message goes after that many seconds.
        /// </summary>
        public void ShowError(string message, int secondsToHide)
        {
            ErrorText = message;

            if (!string.IsNullOrEmpty(message) && secondsToHide > 0)
            {
                Device.StartTimer(TimeSpan.FromSeconds(secondsToHide), () =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (ErrorText == message)
                        {
                            ErrorText = string.Empty;
                        }
                    });
                    return false;
                });
            }
        }

        /// <summary>
        /// True when one of the icons on the right is shown.
        /// </summary>
        public bool MustButtonContainerVisible()
        {
            return IsCheckIconVisible || IsNextIconVisible || IsPasswordIconVisible;
        }

        /// <summary>
        /// Hooks the entry's focus events (once, however often it is called).
        /// </summary>
        public void AddListeners()
        {
            EntryControl.Focused -= OnEntryFocused;
            EntryControl.Focused += OnEntryFocused;
            EntryControl.Unfocused -= OnEntryUnfocused;
            EntryControl.Unfocused += OnEntryUnfocused;
        }

        /// <summary>
        /// Reports each typed text as the question's answer; report entries override it to filter
        /// the text first.
        /// </summary>
        public virtual void EntryControl_TextChangedReporting(object sender, TextChangedEventArgs e)
        {
            result?.Invoke(Text, questionId);
        }

        public override void IsValidChanged()
        {
            base.IsValidChanged();
            ErrorText = IsValid ? string.Empty : Errors?.FirstOrDefault();
        }

        #endregion

        #region Protected methods

        protected void AssignResult(Action<string, string> action)
        {
            result = action;
        }

        protected void AssignError(Action<string, int> action)
        {
            error = action;
        }

        #endregion

        #region Private methods

        private void OnEntryFocused(object sender, FocusEventArgs e)
        {
            BoxViewLine.SetValue(BackgroundColorProperty, LineColorFocused);
        }

        private void OnEntryUnfocused(object sender, FocusEventArgs e)
        {
            BoxViewLine.SetValue(BackgroundColorProperty, string.IsNullOrEmpty(ErrorText?.Trim()) ? LineColor : LineColorError);
            OnFocusLostEvent?.Invoke(this, new FocusEventArgs(this, false));
        }

        /// <summary>
        /// The next arrow (and the area over the entry while it is shown) runs the reporting
        /// command while reporting navigation is on, else CmdNext.
        /// </summary>
        private void ExecuteNext(object sender, EventArgs e)
        {
            var command = IsReportingNavigationAvailable ? CmdNextReporting : CmdNext;
            if (command != null && command.CanExecute())
            {
                command.Execute();
            }
        }

        /// <summary>
        /// Shows the icon container only when it has an icon to show and lays the row out again,
        /// since the icons' width changes what the entry gets.
        /// </summary>
        private static void RereshControlConstraints(BaseEntryWithErrorControl control)
        {
            control.Buttons.IsVisible = control.MustButtonContainerVisible();
            control.PasswordImage.IsVisible = control.IsPasswordIconVisible;
            control.EntryRelative.ForceLayout();
        }

        private static void HelpTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (BaseEntryWithErrorControl)bindable;
            var text = newValue as string;
            control.HelpLabel.Text = text;
            control.HelpLabel.IsVisible = !string.IsNullOrWhiteSpace(text) && !control.ErrorLabel.IsVisible;
            control.UpdateErrorHelpStack();
        }

        private static void ErrorTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (BaseEntryWithErrorControl)bindable;
            var hasError = !string.IsNullOrWhiteSpace(newValue as string);
            control.ErrorLabel.IsVisible = hasError;
            control.HelpLabel.IsVisible = !hasError && !string.IsNullOrWhiteSpace(control.HelpText);
            control.BoxViewLine.SetValue(BackgroundColorProperty, hasError ? control.LineColorError : control.LineColor);
            control.UpdateErrorHelpStack();
        }

        /// <summary>
        /// Turning validations on checks the entry at once: a mandatory entry left empty is not
        /// valid and shows the required-field message.
        /// </summary>
        private static void OnDoValidationChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (BaseEntryWithErrorControl)bindable;
            if (!(bool)newValue)
            {
                return;
            }

            var missing = control.IsMandatory && string.IsNullOrWhiteSpace(control.Text);
            control.IsValid = !missing;
            control.ErrorText = missing ? AppResources.Form_Required_Field_Message : string.Empty;
        }

        /// <summary>
        /// A mandatory entry shows it in its placeholder with a trailing asterisk.
        /// </summary>
        private static void OnIsMandatoryPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (BaseEntryWithErrorControl)bindable;
            var placeholder = control.PlaceholderText ?? string.Empty;
            if ((bool)newValue && !placeholder.EndsWith(asterisk, StringComparison.Ordinal))
            {
                control.PlaceholderText = $"{placeholder}{asterisk}";
            }
            else if (!(bool)newValue && placeholder.EndsWith(asterisk, StringComparison.Ordinal))
            {
                control.PlaceholderText = placeholder.Substring(0, placeholder.Length - asterisk.Length);
            }
        }

        private void UpdateErrorHelpStack()
        {
            ErrorHelpStack.IsVisible = ErrorLabel.IsVisible || HelpLabel.IsVisible;
        }

        #endregion
    }
}
