using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Behaviors
{
    /// <summary>
    /// While <see cref="CheckLicensePlate"/> is on, an entry takes an aircraft registration (e.g.
    /// "EC-MLE"): letters are turned to capitals and every character other than a letter, a digit
    /// or a hyphen is dropped. The behaviour takes the entry's binding context.
    /// </summary>
    public class LicensePlateValidationBehavior : Behavior<Entry>
    {
        public static readonly BindableProperty CheckLicensePlateProperty = BindableProperty.Create(nameof(CheckLicensePlate),
                                                                                                    typeof(bool),
                                                                                                    typeof(LicensePlateValidationBehavior),
                                                                                                    false);

        private Entry _entry;

        public bool CheckLicensePlate
        {
            get => (bool)GetValue(CheckLicensePlateProperty);
            set => SetValue(CheckLicensePlateProperty, value);
        }

        /// <summary>
        /// The registration form of <paramref name="text"/>: capitals, digits and hyphens only.
        /// </summary>
        public static string ToLicensePlate(string text)
        {
            return text == null ? null : Regex.Replace(text.ToUpperInvariant(), "[^A-Z0-9-]", string.Empty);
        }

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            _entry = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnEntryBindingContextChanged;
            bindable.TextChanged += OnTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.BindingContextChanged -= OnEntryBindingContextChanged;
            bindable.TextChanged -= OnTextChanged;
            _entry = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnEntryBindingContextChanged(object sender, System.EventArgs e)
        {
            BindingContext = _entry?.BindingContext;
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (!CheckLicensePlate || e.NewTextValue == null)
            {
                return;
            }

            var plate = ToLicensePlate(e.NewTextValue);
            if (plate != e.NewTextValue)
            {
                ((Entry)sender).Text = plate;
            }
        }
    }
}
