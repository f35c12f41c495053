using System;
using System.Globalization;
using Gardaria.Employee.Entities.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// The colour a news type is tagged with: News yellow, Press light grey, anything else (video)
	/// blue — the colours of the news detail page.
	/// </summary>
	public class NewsTypeToColorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			switch (NewsTypeToStringConverter.ToNewType(value))
			{
				case NewType.News:
					return Color.FromHex("#ffcc00");
				case NewType.Press:
					return Color.FromHex("#f3f3f3");
				default:
					return Color.FromHex("#3366FF");
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
