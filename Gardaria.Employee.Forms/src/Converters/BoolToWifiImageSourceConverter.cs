using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// The toolbar's Wi-Fi icon for a connection flag: connected (true) gives the "on" icon, anything
	/// else the "off" one.
	/// </summary>
	public class BoolToWifiImageSourceConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is bool connected && connected ? Constants.WifiOnIcon : Constants.WifiOffIcon;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return string.Equals(value as string, Constants.WifiOnIcon, StringComparison.Ordinal);
		}
	}
}
