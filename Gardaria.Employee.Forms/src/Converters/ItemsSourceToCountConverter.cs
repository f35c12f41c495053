/*
 * Turns a bound value into its item count for display, and can be used straight from XAML as a
 * markup extension without declaring it as a resource.
 */
using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// The number of items of a collection (0 for none).
	/// </summary>
	public class ItemsSourceToCountConverter : IValueConverter, IMarkupExtension
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Null and non-enumerable values give 0. A string is enumerable but not an
			// ICollection, so "abc" gives 3.
			if (!(value is IEnumerable items))
			{
				return 0;
			}

			if (items is ICollection collection)
			{
				return collection.Count;
			}

			var count = 0;
			// Any other sequence is walked once to count it, so a lazy query yielding 3 items
			// gives 3.
			foreach (var unused in items)
			{
				count++;
			}

			return count;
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
