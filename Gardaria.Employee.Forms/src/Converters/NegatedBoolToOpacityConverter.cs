using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// Dims an element while the bound flag is false (e.g. an action that needs a connection, bound
	/// to IsConnected): false gives the opacity passed as the converter parameter ("0.3"), true
	/// gives full opacity.
	/// </summary>
	public class NegatedBoolToOpacityConverter : IValueConverter, IMarkupExtension
	{
		private const double FullOpacity = 1d;

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is bool flag && flag ? FullOpacity : OpacityParameter.Read(parameter);
		}

		/// <summary>
		/// Full opacity reads back as true; any other opacity as false.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is double opacity && opacity >= FullOpacity;
		}

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}
	}
}
