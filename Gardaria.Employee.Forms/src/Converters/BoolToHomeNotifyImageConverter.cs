using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// The image of the home page button that opens the crew area (bound to IsPermissionsLoaded):
	/// the enabled image once the crew permissions have loaded, the disabled one before. Both are
	/// core images, beside the staff area's "mainpage-people.svg".
	/// </summary>
	public class BoolToHomeNotifyImageConverter : IValueConverter, IMarkupExtension
	{
		public const string EnabledImage = "mainpage-notify.svg";
		public const string DisabledImage = "mainpage-notify-disabled.svg";

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is bool loaded && loaded ? EnabledImage : DisabledImage;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return EnabledImage.Equals(value as string, StringComparison.Ordinal);
		}

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}
	}
}
