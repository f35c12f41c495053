/*
 * Unwraps the selected item from a list's selection-changed event arguments, so a bound command
 * receives the item itself.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Converters
{
	public class SelectedItemEventArgsConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var selectedItemChangedEventArgs = value as SelectedItemChangedEventArgs;
			// Any other input, null included, throws ArgumentException rather than passing
			// through.
			if (!(value is SelectedItemChangedEventArgs))
				throw new ArgumentException("Expected SelectedEventArgs as value", nameof(value));

			return selectedItemChangedEventArgs.SelectedItem;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}		
	}
}
