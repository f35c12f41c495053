using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// The item of the bound list at the position given as the converter parameter ("0" the first),
	/// e.g. to give each of two answer buttons its answer as binding context. Null when the list is
	/// missing or shorter.
	/// </summary>
	public class IntToObjectConverter : IValueConverter, IMarkupExtension
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (!(value is IEnumerable items) || !TryReadIndex(parameter, out var index) || index < 0)
			{
				return null;
			}

			if (items is IList list)
			{
				return index < list.Count ? list[index] : null;
			}

			return items.Cast<object>().Skip(index).FirstOrDefault();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}

		private static bool TryReadIndex(object parameter, out int index)
		{
			switch (parameter)
			{
				case int number:
					index = number;
					return true;
				case string text:
					return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out index);
				default:
					index = -1;
					return false;
			}
		}
	}
}
