using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// Writes the date and time of an activity in the device's time zone with the format given as
	/// the converter parameter (the translated DateTimeAndDayFormat), day and month names in the
	/// current culture. A date of unspecified kind is taken as UTC, as the server sends it; a local
	/// one is written as it is. Without a format: "ddd dd/MM/yyyy HH:mm". Not a date: empty text.
	/// </summary>
	public class DateTimeAndDayLocalizedConverter : IValueConverter, IMarkupExtension
	{
		public const string DefaultFormat = "ddd dd/MM/yyyy HH:mm";

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			DateTime date;
			switch (value)
			{
				case DateTime dateTime:
					date = dateTime;
					break;
				case DateTimeOffset offset:
					date = offset.UtcDateTime;
					break;
				default:
					return string.Empty;
			}

			var localDate = date.Kind == DateTimeKind.Local ? date : DateTime.SpecifyKind(date, DateTimeKind.Utc).ToLocalTime();
			var format = parameter as string;

			return localDate.ToString(string.IsNullOrWhiteSpace(format) ? DefaultFormat : format, CultureInfo.CurrentCulture);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var format = parameter as string;
			return value is string text
			       && DateTime.TryParseExact(text, string.IsNullOrWhiteSpace(format) ? DefaultFormat : format, CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out var date)
				? date.ToUniversalTime()
				: (object)null;
		}

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}
	}
}
