using System;
using System.Globalization;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// The translated name of a news type (News, Press); any other type is shown as video.
	/// </summary>
	public class NewsTypeToStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			switch (ToNewType(value))
			{
				case NewType.News:
					return AppResources.News_Type;
				case NewType.Press:
					return AppResources.News_Press_Type;
				default:
					return AppResources.News_Video_Type;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// The news type of a NewType or of its number (NewsItem.TypeEnum); null for anything else.
		/// </summary>
		internal static NewType? ToNewType(object value)
		{
			switch (value)
			{
				case NewType newType:
					return newType;
				case int number:
					return (NewType)number;
				default:
					return null;
			}
		}
	}
}
