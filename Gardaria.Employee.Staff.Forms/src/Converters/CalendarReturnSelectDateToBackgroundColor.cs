/*
 * Supplies background colours for calendar day cells from their ReturnDateState, for one-way
 * bindings.
 */
using System;
using System.Globalization;
using Gardaria.Employee.Staff.MVVM.Models.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// Only ReturnDateState.Select gets the highlight colour; every other state is white.
    /// </summary>
    internal class CalendarReturnSelectDateToBackgroundColor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is unboxed directly, so it must be a boxed ReturnDateState; null throws
            // here instead of falling back to white.
            var selectReturn = (ReturnDateState)value;

            if (selectReturn == ReturnDateState.Select)
            {
                return Color.FromHex("#ffcc00");
            }
            else
            {
                return Color.FromHex("#FFFFFF");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A colour cannot be mapped back to a state, so reverse binding throws.
            throw new InvalidOperationException();
        }
    }
}
