using System;
using System.Globalization;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Forms.Helpers;
using WelsaLin.CrossCutting.Extensions;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// The icon of a notification type: the SVG of the core resources named after the type's
	/// description (e.g. Urgent gives "notification_urgent.svg"); the default icon when that image
	/// is missing.
	/// </summary>
	public class NotificationStringToImageSourceConverter : IValueConverter
	{
		public const string DefaultIcon = "notification_default.svg";

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			string name;
			switch (value)
			{
				case NotificationType type:
					name = type.GetDescription();
					break;
				case string text when !string.IsNullOrEmpty(text):
					name = text;
					break;
				default:
					return EmbeddedImages.GetImageSource(ResourceAssembly.Core, DefaultIcon);
			}

			var file = name.EndsWith(".svg", StringComparison.OrdinalIgnoreCase) ? name : $"{name}.svg";
			return EmbeddedImages.GetImageSource(ResourceAssembly.Core, file)
			       ?? EmbeddedImages.GetImageSource(ResourceAssembly.Core, DefaultIcon);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
