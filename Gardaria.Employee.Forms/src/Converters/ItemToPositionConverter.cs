using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// The 1-based position of the item in the collection given as parameter ("1", "2", ...);
	/// empty when the item is not in it.
	/// </summary>
	public class ItemToPositionConverter : IValueConverter, IMarkupExtension
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (!(parameter is IEnumerable items))
			{
				return string.Empty;
			}

			var position = 0;
			foreach (var item in items)
			{
				position++;
				if (Equals(item, value))
				{
					return position.ToString(culture);
				}
			}

			return string.Empty;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}
	}
}
