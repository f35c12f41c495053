/*
 * Gives an entry a bindable flag that, once set to true, switches the entry's Keyboard to the
 * numeric keyboard. The switch happens in the property's change callback, so only a change to true
 * has any effect.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common
{
    /// <summary>
    /// The entry inside BaseEntryWithErrorControl. With <see cref="NumberFlagDecimalKeyboard"/>
    /// the numeric keyboard also offers the decimal separator.
    /// </summary>
    public class BaseLineEntry : LineEntry
    {
        public static readonly BindableProperty NumberFlagDecimalKeyboardProperty = BindableProperty.Create(nameof(NumberFlagDecimalKeyboard),
                                                                                                            typeof(bool),
                                                                                                            typeof(BaseLineEntry),
                                                                                                            false,
                                                                                                            propertyChanged: OnNumberFlagDecimalKeyboardChanged);

        public bool NumberFlagDecimalKeyboard
        {
            get => (bool)GetValue(NumberFlagDecimalKeyboardProperty);
            set => SetValue(NumberFlagDecimalKeyboardProperty, value);
        }

        /// <summary>
        /// This runs only when the value changes, and only true acts. Setting the flag back to
        /// false leaves Keyboard as it is, and the default false never runs this callback at all.
        /// </summary>
        private static void OnNumberFlagDecimalKeyboardChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if ((bool)newValue)
            {
                ((BaseLineEntry)bindable).Keyboard = Keyboard.Numeric;
            }
        }
    }
}
