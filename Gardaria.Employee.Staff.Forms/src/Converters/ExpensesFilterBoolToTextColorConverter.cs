using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// Text colour of a filter option: white on the dark frame of a selected option, grey
    /// otherwise (the colours of FilterBoolToColorAndAttributesLabelConverter).
    /// </summary>
    public class ExpensesFilterBoolToTextColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool selected && selected ? Color.FromHex("#ffffff") : Color.FromHex("#666666");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
