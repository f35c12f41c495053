/*
 * Adds a bindable IsEmpty flag to the Xamarin.Forms date picker, which DatePickerView sets when a
 * field starts without a date.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Controls.Pickers.DatePicker
{
	public class NullableDatePicker : Xamarin.Forms.DatePicker
	{
		public static readonly BindableProperty IsEmptyProperty = BindableProperty.Create(nameof(IsEmpty), typeof(bool), typeof(NullableDatePicker), false, BindingMode.OneWay);
		
		public bool IsEmpty
		{
			get => (bool) GetValue(IsEmptyProperty);
			set => SetValue(IsEmptyProperty, value);
		}
	}
}
