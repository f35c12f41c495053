using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// The height of a grid row that holds something shown only while the bound flag is true (e.g.
	/// a send button): true sizes the row to its content, or to the height given as the converter
	/// parameter ("60"); false collapses it to 0.
	/// </summary>
	public class BoolToHeightConverter : IValueConverter, IMarkupExtension
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (!(value is bool visible && visible))
			{
				return new GridLength(0);
			}

			switch (parameter)
			{
				case double height:
					return new GridLength(height);
				case string text when double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var parsed):
					return new GridLength(parsed);
				default:
					return GridLength.Auto;
			}
		}

		/// <summary>
		/// A row of no height reads back as false; any other as true.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return !(value is GridLength length && length.IsAbsolute && length.Value <= 0);
		}

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}
	}
}
