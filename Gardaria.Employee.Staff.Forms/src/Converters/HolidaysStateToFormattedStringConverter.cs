/*
 * Turns a holiday request status into a one-span FormattedString for a label, pairing a localized
 * text with a status colour in a fixed medium font at size 12. Cancelled and Denied share one
 * colour, the two pending states share another, and Approved and Closed look the same.
 */
using System;
using System.Globalization;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    public class HolidaysStateToFormattedStringConverter : IValueConverter
    {
        /// <summary>
        /// The parameter, target type and culture are not used, and the cast throws when value is
        /// neither null nor a HolidaysStatus or castable to one.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var color = Color.Transparent;
            var text = "";
            // The font is the same for every status; only text and colour vary.
            var font = "Roboto-medium";
            
            var formatString = new FormattedString();

            // Null gives an empty FormattedString.
            if (value == null)
                return formatString;

            // A status not listed leaves the text empty and the colour transparent, so the span
            // shows nothing.
            switch ((HolidaysStatus)value)
            {
               case HolidaysStatus.Cancelled:
                    color = Color.FromHex("#d2460c");
                    text = AppResources.Holidays_Cancelled;
                    break;
                case HolidaysStatus.Denied:
                    color = Color.FromHex("#d2460c");
                    text = AppResources.Holidays_Denied;
                    break;
                // Pending shows the Sent label, not a pending one.
                case HolidaysStatus.Pending:
                    color = Color.FromHex("#999999");
                    text = AppResources.Holidays_Sent;
                    break;
                case HolidaysStatus.PendingCancellation:
                    color = Color.FromHex("#999999");
                    text = AppResources.Holidays_Pending_Cancellation;
                    break;
                case HolidaysStatus.Approved:
                // Closed is displayed the same as Approved.
                case HolidaysStatus.Closed:
                    color = Color.FromHex("#999900");
                    text = AppResources.Holidays_Approved;
                    break;
                case HolidaysStatus.Draft:
                    color = Color.FromHex("#23aba1");
                    // Draft reuses the expenses draft label.
                    text = AppResources.Expenses_State_Draft;
                    break;
            }
            
            // A span is added even when the text is empty, so a non-null value never yields a
            // FormattedString without spans.
            formatString.Spans.Add(
                new Span
                {
                    Text = text,
                    ForegroundColor = color,
                    FontSize = 12,
                    BackgroundColor = Color.Transparent,
                    FontFamily = font
                });

            return formatString;
        }

        /// <summary>
        /// Display only: converting back throws, so the binding must be one-way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
