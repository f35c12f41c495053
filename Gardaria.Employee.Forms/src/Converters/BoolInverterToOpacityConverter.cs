using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Converters
{
	/// <summary>
	/// Dims an element while the bound flag is true (e.g. a filter disabled while HasErrors): true
	/// gives the opacity passed as the converter parameter ("0.3"), false gives full opacity.
	/// </summary>
	public class BoolInverterToOpacityConverter : IValueConverter, IMarkupExtension
	{
		private const double FullOpacity = 1d;

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is bool flag && flag ? OpacityParameter.Read(parameter) : FullOpacity;
		}

		/// <summary>
		/// Full opacity reads back as false; any other opacity as true.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is double opacity && opacity < FullOpacity;
		}

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}
	}
}
