/*
 * Turns a string into a FormattedString whose spans alternate plain text with a bold span for each
 * e-mail match; the conversion is one-way.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// Shows a message with the e-mail addresses in it in bold, e.g. "Sent to
    /// <b>ana@gardaria.com</b>"; the rest of the text keeps the regular weight.
    /// </summary>
    public class StaffStringToStringWithBoldEmailConverter : IValueConverter
    {
        private static readonly Regex EmailRegex = new Regex(@"[\w\.\-+]+@[\w\-]+(\.[\w\-]+)+", RegexOptions.Compiled);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var formatString = new FormattedString();
            var text = value as string;
            if (string.IsNullOrEmpty(text))
            {
                // A null, non-string or empty value yields an empty FormattedString, not null.
                return formatString;
            }

            var position = 0;
            foreach (Match match in EmailRegex.Matches(text))
            {
                if (match.Index > position)
                {
                    formatString.Spans.Add(new Span { Text = text.Substring(position, match.Index - position) });
                }
                formatString.Spans.Add(new Span { Text = match.Value, FontAttributes = FontAttributes.Bold });
                position = match.Index + match.Length;
            }

            if (position < text.Length)
            {
                formatString.Spans.Add(new Span { Text = text.Substring(position) });
            }

            return formatString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
