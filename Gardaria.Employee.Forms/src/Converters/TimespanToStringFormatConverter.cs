using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Gardaria.Employee.Forms.Converters
{
    public class TimespanToStringFormatConverter : MvxValueConverter<TimeSpan, string>
    {
        protected override string Convert(TimeSpan value, Type targetType, object parameter, CultureInfo culture)
        {
            // The binding parameter is the composite format string, with the TimeSpan as argument
            // {0} and its sign as {1}, which TimeSpan's custom formats do not show. A null
            // parameter throws.
            return string.Format(parameter.ToString(), value, value < TimeSpan.Zero ? "-" : "+");
        }
    }
}
