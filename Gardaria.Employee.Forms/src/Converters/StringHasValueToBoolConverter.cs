/*
 * Gives true for a non-empty string and false for null or empty; a non-string value throws on the
 * cast.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Gardaria.Employee.Forms.Converters
{
    public class StringHasValueToBoolConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !string.IsNullOrEmpty((string)value);
        }
    }
}
