using System;
using System.Globalization;
using Gardaria.Employee.Staff.MVVM.Models.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// Icon of the return date box: the yellow dot once a return day is picked, the one-way icon
    /// when no return can be picked (one-way trip or no departure yet), the calendar icon while it
    /// is still to be picked.
    /// </summary>
    public class SelectedReturnDateStateToImageSource : StaffStringToImageSourceConverter, IValueConverter
    {
        public new object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string imageName;
            switch (value is ReturnDateState state ? state : ReturnDateState.Disabled)
            {
                case ReturnDateState.Selected:
                    imageName = "oval_amarillo.svg";
                    break;
                case ReturnDateState.Select:
                    imageName = "calendar-carrousel.svg";
                    break;
                default:
                    imageName = "solo-ida.svg";
                    break;
            }

            return base.Convert(imageName, targetType, parameter, culture);
        }

        public new object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
