/*
 * Adds a bindable boolean IsEmpty, defaulting to false, to the Xamarin.Forms time picker; the
 * class only stores this flag and never reads it.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Controls.Pickers.TimePicker
{
    public class NullableTimePicker : Xamarin.Forms.TimePicker
    {
        public static readonly BindableProperty IsEmptyProperty =
            BindableProperty.Create(
                nameof(IsEmpty),
                typeof(bool),
                typeof(NullableTimePicker),
                false,
                BindingMode.OneWay);
        public bool IsEmpty
        {
            get { return (bool)GetValue(IsEmptyProperty); }
            set
            {
                // Going through SetValue keeps bindings and change notifications working.
                SetValue(IsEmptyProperty, value);
            }
        }
    }
}
