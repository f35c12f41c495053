using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// Gives the tapped item of a list's ItemTapped event, so a command receives the item itself.
	/// </summary>
	public class ItemTappedEventArgsConverter : IValueConverter, IMarkupExtension
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (!(value is ItemTappedEventArgs itemTappedEventArgs))
			{
				throw new ArgumentException("Expected ItemTappedEventArgs as value", nameof(value));
			}

			return itemTappedEventArgs.Item;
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
