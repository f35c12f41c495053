/*
 * Changes a string's case by the first letter of the parameter: L for lower, U for upper, in
 * either case; any other letter returns the value unchanged.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Converters
{
	public class StringCasesConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var onCase = (parameter as string).ToUpper()[0];

			switch (onCase)
			{
				case 'L':
					return ((string)value).ToLower();
				case 'U':
					return ((string)value).ToUpper();
			}

			return value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
