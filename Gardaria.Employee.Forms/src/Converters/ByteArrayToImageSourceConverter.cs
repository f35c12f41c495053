using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// Image bytes (e.g. a news picture) as an image source; no image for null or empty bytes.
	/// </summary>
	public class ByteArrayToImageSourceConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (!(value is byte[] bytes) || bytes.Length == 0)
			{
				return null;
			}

			return ImageSource.FromStream(() => new MemoryStream(bytes));
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
