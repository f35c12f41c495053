using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// True when the passenger cell is of the type named by the ConverterParameter
    /// ("BeneficiaryPassengerEmpty", "BeneficiaryPassengerExtended", ...), so each layout of the
    /// passenger grid shows only for its own cell type.
    /// </summary>
    public class OtherPassengerCellTypeToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && parameter != null && string.Equals(value.ToString(), parameter.ToString(), StringComparison.Ordinal);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
