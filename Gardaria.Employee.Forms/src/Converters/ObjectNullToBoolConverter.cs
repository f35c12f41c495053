using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Gardaria.Employee.Forms.Converters
{
    /// <summary>
    /// True when the value is set, false when it is null; used to show a row only when its value
    /// exists.
    /// </summary>
    public class ObjectNullToBoolConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null;
        }
    }
}
