/*
 * Parses the bound value's text, such as a #RRGGBB string, into an Android Color. A null value
 * throws on ToString, an unparsable string makes ParseColor throw, and converting back is not
 * supported.
 */
using System;
using System.Globalization;

using Android.Graphics;
using MvvmCross.Converters;

namespace Gardaria.Employee.Droid.Converters
{
    public class StringToColorConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Color.ParseColor(value.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
