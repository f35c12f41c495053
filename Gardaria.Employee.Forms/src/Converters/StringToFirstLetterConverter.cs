/*
 * Reduces a string to its first character, for example "Pilot" to "P".
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Converters
{
    public class StringToFirstLetterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, non-string and empty input all give an empty string, never null.
            if (!(value is string text) || string.IsNullOrEmpty(text))
                return string.Empty;

            return text[0].ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
