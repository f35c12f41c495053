using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// True when the value is set (not null, and not an empty string); "Invert" as parameter
	/// turns the answer round.
	/// </summary>
	public class NullToBoolConverter : IValueConverter, IMarkupExtension
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var hasValue = value != null && !(value is string text && text.Length == 0);
			var invert = string.Equals(parameter as string, "Invert", StringComparison.OrdinalIgnoreCase);
			return invert ? !hasValue : hasValue;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}
	}
}
