using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// A picker's selected item, handed on both ways. Back, no item (what a picker sets while its
    /// items are replaced, before the view model picks one of the new ones) is not handed on, so
    /// the view model keeps its choice.
    /// </summary>
    public class PickedItemConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ?? Binding.DoNothing;
        }
    }
}
