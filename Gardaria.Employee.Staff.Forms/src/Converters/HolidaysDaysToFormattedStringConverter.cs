/*
 * Turns a day entry, a key-value pair of display text and HolidaysStatus, into a 20-point
 * Roboto-medium #333333 span, struck through when the status is Denied or Cancelled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Gardaria.Employee.Staff.Entities.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    public class HolidaysDaysToFormattedStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything other than that exact pair type, including null, yields null.
            if (value is KeyValuePair<string, HolidaysStatus>)
            {
                var days = (KeyValuePair<string, HolidaysStatus>) value;
                var text = days.Key;
                var font = "Roboto-medium";
                var formatString = new FormattedString();
                // Every other status leaves the text undecorated.
                var textDecoration = days.Value == HolidaysStatus.Denied || days.Value == HolidaysStatus.Cancelled ? TextDecorations.Strikethrough : TextDecorations.None;

                formatString.Spans.Add(new Span { Text = text, TextDecorations = textDecoration, FontSize = 20, TextColor = Color.FromHex("#333333"), FontFamily = font });

                return formatString;
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Reverse binding ignores its input and returns TextDecorations.None.
            return TextDecorations.None;
        }
    }
}
