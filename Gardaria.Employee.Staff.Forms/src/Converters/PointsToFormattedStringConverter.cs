using System;
using System.Collections.Generic;
using System.Globalization;
using Gardaria.Employee.Staff.Entities.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// The points an order spends, formatted like the holiday days: struck through when the order
    /// was cancelled or expired, plain otherwise. Anything but a points and status pair gives
    /// null.
    /// </summary>
    public class PointsToFormattedStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is KeyValuePair<int, OrderStatus> points))
            {
                return null;
            }

            var textDecoration = points.Value == OrderStatus.Cancelled || points.Value == OrderStatus.Expired ? TextDecorations.Strikethrough : TextDecorations.None;
            var formatString = new FormattedString();
            formatString.Spans.Add(new Span { Text = points.Key.ToString(culture), TextDecorations = textDecoration, FontSize = 20, TextColor = Color.FromHex("#333333"), FontFamily = "Roboto-medium" });
            return formatString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
