/*
 * Picks the selected or unselected calendar icon file name from a bool and passes it to the base
 * converter's Convert, whose result is returned.
 */
using System;
using System.Globalization;
using System.Text;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    public class EspensesFilterBoolToCalendarImageConverter : StaffStringToImageSourceConverter, IValueConverter
    {
        /// <summary>
        /// Re-listing IValueConverter maps interface calls to this hiding method.
        /// </summary>
        public new object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var imageName = "expenses_calendar_icon.svg";

            // The cast throws on null or on a non-bool value.
            var isSelected = (bool)value;

            if (isSelected)
            {
                imageName = "expenses_calendar_icon_selected.svg";
            }

            return base.Convert(imageName, targetType, parameter, culture);
        }
    }
}
