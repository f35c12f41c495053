using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Gardaria.Employee.Forms.Converters
{
    /// <summary>
    /// True when the value is set, false when it is null; for example a last-update date shows its
    /// labels only once there is one.
    /// </summary>
    public class ObjectToBoolValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null;
        }
    }
}
