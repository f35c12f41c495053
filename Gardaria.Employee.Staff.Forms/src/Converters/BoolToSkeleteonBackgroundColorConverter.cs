using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// While the data is loading (true) the field is drawn as a grey skeleton block; once loaded it
    /// has no background of its own.
    /// </summary>
    public class BoolToSkeleteonBackgroundColorConverter : IValueConverter
    {
        public static readonly Color SkeletonColor = Color.FromHex("#E6E6E6");

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool loading && loading ? SkeletonColor : Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
