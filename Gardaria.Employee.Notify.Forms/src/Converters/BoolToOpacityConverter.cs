using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Converters
{
    /// <summary>
    /// Dims an element while the bound flag is true: true gives the opacity passed as the converter
    /// parameter (for example "0.3"), false gives full opacity.
    /// </summary>
    public class BoolToOpacityConverter : IValueConverter
    {
        private const double FullOpacity = 1d;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool flag && flag ? ReadOpacity(parameter) : FullOpacity;
        }

        /// <summary>
        /// Full opacity reads back as false; any other opacity as true.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is double opacity && opacity < FullOpacity;
        }

        /// <summary>
        /// The parameter is read with the invariant culture, as XAML writes it; without a usable
        /// parameter the element is hidden by transparency.
        /// </summary>
        private static double ReadOpacity(object parameter)
        {
            switch (parameter)
            {
                case double opacity:
                    return opacity;
                case string text when double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var parsed):
                    return parsed;
                default:
                    return 0d;
            }
        }
    }
}
