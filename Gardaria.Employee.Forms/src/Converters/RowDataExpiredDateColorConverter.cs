/*
 * Picks the expired colour for a date already past and the not-expired colour otherwise; null or
 * empty input gets plain red instead.
 */
using System;
using System.Globalization;
using Gardaria.Employee.Notify.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Converters
{
	public class RowDataExpiredDateColorConverter : IValueConverter
	{
		public static string ColorHexExpired = "D2460C";
		public static string ColorHexNotExpired = "0DA398";
		public static string FormatDate = "d";

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null || string.IsNullOrEmpty(value.ToString()))
			{
				return Color.FromHex("FF0000");
			}

			CultureInfo cultureUIInfo = CultureInfo.CurrentUICulture;
			// A non-null value that is not a DateTime throws an InvalidCastException here.
			var date = (DateTime)value;
			// The time of day is dropped, so the date counts from its midnight: a value of today
			// at 15:00 becomes today at 00:00, which is already past, so today's rows show as
			// expired.
			DateTime resultDate = new DateTime(date.Year, date.Month, date.Day);

			if (!DateTime.TryParse(resultDate.ToString(FormatDate, cultureUIInfo), cultureUIInfo, DateTimeStyles.NoCurrentDateDefault, out resultDate))
			{
				return null;
			}

			var totalSecondsAfter = DateTime.Now.Subtract(resultDate).TotalSeconds;

			if (totalSecondsAfter > 0)
			{
				return Color.FromHex(ColorHexExpired);
			}
			return Color.FromHex(ColorHexNotExpired);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}
	}
}
