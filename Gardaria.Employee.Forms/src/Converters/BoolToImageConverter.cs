using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// True gives the image file named by the parameter (e.g. "roundCheckBoxOkEnabled.svg"),
	/// anything else no image (null).
	/// </summary>
	public class BoolToImageConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is bool flag && flag ? parameter as string : null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
