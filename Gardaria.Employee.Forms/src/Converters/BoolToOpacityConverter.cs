using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// True gives full opacity (1), anything else half (0.5) — how a disabled section is shown.
	/// Back, full opacity is true.
	/// </summary>
	public class BoolToOpacityConverter : IValueConverter
	{
		public const double EnabledOpacity = 1d;
		public const double DisabledOpacity = 0.5d;

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is bool enabled && enabled ? EnabledOpacity : DisabledOpacity;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is double opacity && opacity >= EnabledOpacity;
		}
	}
}
