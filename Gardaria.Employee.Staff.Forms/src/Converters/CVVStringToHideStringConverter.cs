/*
 * Masks a CVV for display by replacing every digit with an asterisk, so "123" shows as "***";
 * characters that are not digits stay as they are.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    public class CVVStringToHideStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var response = string.Empty;

            if (value != null)
            {
                var cvv = value as string;

                if(cvv != null)
                {
                    response = Regex.Replace(cvv, "[0-9]", "*");
                }
            }

            // Null or non-string input yields an empty string.
            return response;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Masking cannot be undone, so conversion back throws.
            throw new InvalidOperationException();
        }
    }
}
