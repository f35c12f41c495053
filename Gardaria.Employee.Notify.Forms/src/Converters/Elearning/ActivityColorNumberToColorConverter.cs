/*
 * Maps an activity's integer color number to a Color: zero becomes white, and any other number is
 * passed to SchedulerEventColor.SetColor, whose HexColor is read by Color.FromHex.
 */
using System;
using System.Globalization;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Converters.Elearning
{
    public class ActivityColorNumberToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This is a direct unboxing cast, so the value must be a boxed int; a null or any
            // other boxed type throws here.
            var numberColor = (int)value;

            if (numberColor == 0) return Color.White;

            var codeColor = new SchedulerEventColor();

            codeColor.SetColor(numberColor);

            return Color.FromHex(codeColor.HexColor);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
}
