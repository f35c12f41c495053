using System;
using System.Globalization;
using MvvmCross.Converters;

namespace Gardaria.Employee.Notify.Forms.Converters
{
    /// <summary>
    /// Shows a text, or the binding parameter in its place when the text is missing or blank; for
    /// example a missing seat with the parameter "-" shows "-".
    /// </summary>
    public class StringOrDefaultValueConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrWhiteSpace(value) ? parameter?.ToString() ?? string.Empty : value;
        }
    }
}
