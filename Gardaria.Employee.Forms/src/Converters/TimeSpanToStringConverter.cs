/*
 * Shows a duration as whole hours and minutes, folding days into hours: 1 day, 2 hours and 5
 * minutes gives "26 hrs 5 mins".
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Converters
{
	public class TimeSpanToStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
				return null;

			var timeSpan = (TimeSpan) value;
			var hours = (timeSpan.Days * 24) + timeSpan.Hours;
			return string.Format("{0:0} hrs {1:0} mins", hours, timeSpan.Minutes);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
				return null;
			
			// Text that is empty or does not parse as a TimeSpan gives zero instead of failing.
			return string.IsNullOrEmpty(value as string) || !TimeSpan.TryParse(value as string, out var timeSpan)
				? default(TimeSpan)
				: timeSpan;
		}
	}
}
