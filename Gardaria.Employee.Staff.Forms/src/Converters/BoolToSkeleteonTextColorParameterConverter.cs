using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// While the data is loading (true) the text takes the skeleton colour, so it disappears into
    /// the skeleton block; once loaded it takes the colour given as ConverterParameter (a Color or
    /// a hex string), black when none is given.
    /// </summary>
    public class BoolToSkeleteonTextColorParameterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool loading && loading)
            {
                return BoolToSkeleteonBackgroundColorConverter.SkeletonColor;
            }

            switch (parameter)
            {
                case Color color:
                    return color;
                case string hex when !string.IsNullOrEmpty(hex):
                    return Color.FromHex(hex);
                default:
                    return Color.Black;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
