using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Gardaria.Employee.Forms.Converters
{
    /// <summary>
    /// Writes a date with the format given as the binding parameter, e.g. "dd/MM/yyyy HH:mm" gives
    /// "05/03/2024 14:30". Month and day names follow the culture. A missing date gives an empty
    /// text.
    /// </summary>
    public class DateTimeToStringFormatConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DateTime date))
            {
                return string.Empty;
            }

            return date.ToString(parameter as string, culture ?? CultureInfo.CurrentCulture);
        }
    }
}
