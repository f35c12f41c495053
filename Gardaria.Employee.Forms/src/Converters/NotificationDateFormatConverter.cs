using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// A notification's date as "dd/MM/yyyy HH:mm" (the cells add " (UTC)"); empty when there is
	/// no date.
	/// </summary>
	public class NotificationDateFormatConverter : IValueConverter
	{
		public const string DateFormat = "dd/MM/yyyy HH:mm";

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			switch (value)
			{
				case DateTime date:
					return date.ToString(DateFormat, CultureInfo.InvariantCulture);
				case DateTimeOffset offset:
					return offset.ToString(DateFormat, CultureInfo.InvariantCulture);
				default:
					return string.Empty;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
