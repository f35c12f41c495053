/*
 * The editor's text is bound both ways to Text, and every edit goes through OnEditorTextChanged,
 * which redraws the error and then raises TextEvent. Errors, IsValid and the two length settings
 * each re-run UpdateError through their change callbacks, so the label and underline follow the
 * latest of these values. IsMandatory and Placeholder together decide the placeholder the editor
 * shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Controls.Common
{
    /// <summary>
    /// A multi-line text field with an underline and its validation message below it. The text and
    /// the validity are bound both ways; every change of the text raises TextEvent, so behaviours
    /// can run the validation. With MaxLengthOnlyBlock the editor stops taking text at MaxLength;
    /// otherwise longer text is kept and marked as too long.
    /// </summary>
    public class ExtendedEditorWithErrorControl : ContentView
    {
        #region Bindable Properties

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(ExtendedEditorWithErrorControl), null, BindingMode.TwoWay);

        public static readonly BindableProperty PlaceholderProperty =
            BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(ExtendedEditorWithErrorControl), null,
                propertyChanged: (bindable, oldValue, newValue) => ((ExtendedEditorWithErrorControl)bindable).UpdatePlaceholder());

        public static readonly BindableProperty IsMandatoryProperty =
            BindableProperty.Create(nameof(IsMandatory), typeof(bool), typeof(ExtendedEditorWithErrorControl), false,
                propertyChanged: (bindable, oldValue, newValue) => ((ExtendedEditorWithErrorControl)bindable).UpdatePlaceholder());

        /// <summary>
        /// Defaults to int.MaxValue, so no length limit and no length error apply until a value is
        /// set.
        /// </summary>
        public static readonly BindableProperty MaxLengthProperty =
            BindableProperty.Create(nameof(MaxLength), typeof(int), typeof(ExtendedEditorWithErrorControl), int.MaxValue,
                propertyChanged: (bindable, oldValue, newValue) => ((ExtendedEditorWithErrorControl)bindable).UpdateMaxLength());

        public static readonly BindableProperty MaxLengthOnlyBlockProperty =
            BindableProperty.Create(nameof(MaxLengthOnlyBlock), typeof(bool), typeof(ExtendedEditorWithErrorControl), false,
                propertyChanged: (bindable, oldValue, newValue) => ((ExtendedEditorWithErrorControl)bindable).UpdateMaxLength());

        public static readonly BindableProperty IsValidProperty =
            BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(ExtendedEditorWithErrorControl), true, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((ExtendedEditorWithErrorControl)bindable).UpdateError());

        /// <summary>
        /// The callback runs only when a different list is assigned; changing the items of the
        /// current list does not refresh the message.
        /// </summary>
        public static readonly BindableProperty ErrorsProperty =
            BindableProperty.Create(nameof(Errors), typeof(List<string>), typeof(ExtendedEditorWithErrorControl), null, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((ExtendedEditorWithErrorControl)bindable).UpdateError());

        #endregion

        private static readonly Color LineColor = Color.FromHex("#CCCCCC");
        private static readonly Color ErrorColor = Color.FromHex("#F43B38");

        private readonly Editor _editor;
        private readonly BoxView _underline;
        private readonly Label _errorLabel;

        /// <summary>
        /// Raised after each change of the text.
        /// </summary>
        public event EventHandler TextEvent;

        public ExtendedEditorWithErrorControl()
        {
            _editor = new Editor
            {
                AutoSize = EditorAutoSizeOption.TextChanges,
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
                PlaceholderColor = Color.FromHex("#999999"),
                BackgroundColor = Color.Transparent
            };
            // Binding the inner editor to this control's Text lets a value set from outside appear
            // in the editor and typed text flow back to the bound source.
            _editor.SetBinding(Editor.TextProperty, new Binding(nameof(Text), BindingMode.TwoWay, source: this));
            _editor.TextChanged += OnEditorTextChanged;

            _underline = new BoxView { HeightRequest = 1, Color = LineColor };
            _errorLabel = new Label { FontSize = 12, TextColor = ErrorColor, IsVisible = false };

            Content = new StackLayout
            {
                Spacing = 2,
                Children = { _editor, _underline, _errorLabel }
            };
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        public bool IsMandatory
        {
            get => (bool)GetValue(IsMandatoryProperty);
            set => SetValue(IsMandatoryProperty, value);
        }

        public int MaxLength
        {
            get => (int)GetValue(MaxLengthProperty);
            set => SetValue(MaxLengthProperty, value);
        }

        public bool MaxLengthOnlyBlock
        {
            get => (bool)GetValue(MaxLengthOnlyBlockProperty);
            set => SetValue(MaxLengthOnlyBlockProperty, value);
        }

        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            set => SetValue(IsValidProperty, value);
        }

        public List<string> Errors
        {
            get => (List<string>)GetValue(ErrorsProperty);
            set => SetValue(ErrorsProperty, value);
        }

        private void OnEditorTextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateError();
            // Raised after UpdateError, so a handler that validates and sets IsValid or Errors
            // triggers another UpdateError with the new result.
            TextEvent?.Invoke(this, EventArgs.Empty);
        }

        private void UpdatePlaceholder()
        {
            // The mandatory mark is added only to a non-empty placeholder; a null or empty one is
            // passed through unchanged.
            _editor.Placeholder = IsMandatory && !string.IsNullOrEmpty(Placeholder)
                ? FieldControlBase.MarkQuestionAsMandatory(Placeholder)
                : Placeholder;
        }

        private void UpdateMaxLength()
        {
            // When blocking, the editor itself refuses text past MaxLength; otherwise it takes any
            // length and UpdateError reports the overflow instead.
            _editor.MaxLength = MaxLengthOnlyBlock ? MaxLength : int.MaxValue;
            UpdateError();
        }

        /// <summary>
        /// Too long text comes first; otherwise the first error of an invalid value is shown.
        /// </summary>
        private void UpdateError()
        {
            string error = null;
            // Null text counts as length 0. With MaxLength 10, 12 characters and no blocking, the
            // message is ErrorTextMaxLength formatted with 10, even when IsValid is true.
            if (!MaxLengthOnlyBlock && (Text?.Length ?? 0) > MaxLength)
            {
                error = string.Format(AppResources.ErrorTextMaxLength, MaxLength);
            }
            else if (!IsValid)
            {
                // Null and empty messages are skipped; if none remain, error stays null and the
                // label is hidden.
                error = Errors?.FirstOrDefault(message => !string.IsNullOrEmpty(message));
            }

            _errorLabel.Text = error;
            _errorLabel.IsVisible = !string.IsNullOrEmpty(error);
            // The underline turns red for any shown message and also when the value is invalid
            // with no message to show.
            _underline.Color = _errorLabel.IsVisible || !IsValid ? ErrorColor : LineColor;
        }
    }
}
