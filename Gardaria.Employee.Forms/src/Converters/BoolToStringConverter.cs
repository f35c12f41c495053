using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// True gives <see cref="TrueValue"/>, anything else <see cref="FalseValue"/>. When the target
	/// is a Color (a Background bound to a flag), the string is read as a hex colour.
	/// </summary>
	public class BoolToStringConverter : IValueConverter
	{
		public string TrueValue { get; set; }

		public string FalseValue { get; set; }

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var text = value is bool boolValue && boolValue ? TrueValue : FalseValue;

			if (targetType == typeof(Color))
			{
				return string.IsNullOrEmpty(text) ? Color.Default : Color.FromHex(text);
			}

			return text;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return string.Equals(value?.ToString(), TrueValue, StringComparison.Ordinal);
		}
	}
}
