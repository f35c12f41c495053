/*
 * Adds a bold title header to a message alert and can block the device's back button.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Modals.Dialogs.Alerts
{
    /// <summary>
    /// A message alert with a bold title above the message. With
    /// <see cref="IsBackButtonDisabled"/> the device's back button does not close it (the alert
    /// must be answered).
    /// </summary>
    public class TitleAlert : MessageAlert
    {
        /// <summary>
        /// Defaults to an empty string, and the callback copies each new value into the header
        /// label. The callback does not run for the default, so the label stays empty until a title
        /// is set.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title),
                                                                                        typeof(string),
                                                                                        typeof(TitleAlert),
                                                                                        string.Empty,
                                                                                        propertyChanged: (bindable, oldValue, newValue) => ((TitleAlert)bindable)._titleLabel.Text = (string)newValue);

        public static readonly BindableProperty IsBackButtonDisabledProperty = BindableProperty.Create(nameof(IsBackButtonDisabled),
                                                                                                       typeof(bool),
                                                                                                       typeof(TitleAlert),
                                                                                                       false);

        private readonly Label _titleLabel;

        public TitleAlert()
        {
            _titleLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.FromHex("#333333")
            };
            Header = _titleLabel;
        }

        /// <summary>
        /// Declared with new, so it is a separate property from the page's own Title. Setting Title
        /// through a base-typed reference changes the page title, not the label.
        /// </summary>
        public new string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public bool IsBackButtonDisabled
        {
            get => (bool)GetValue(IsBackButtonDisabledProperty);
            set => SetValue(IsBackButtonDisabledProperty, value);
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so with the flag set the alert stays
            // open; otherwise the base decides.
            return IsBackButtonDisabled || base.OnBackButtonPressed();
        }
    }
}
