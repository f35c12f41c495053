using MvvmCross.Converters;
using System;
using System.Collections;
using System.Globalization;

namespace Gardaria.Employee.Forms.Converters
{
    /// <summary>
    /// Reads a list, such as a field's validation errors, as a flag: true when it is missing or
    /// empty. Bound from a field's Errors to a model's IsValid (one way to source), it makes the
    /// model valid exactly when the field shows no error.
    /// </summary>
    public class EnumerableToBoolConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return IsEmpty(value as IEnumerable);
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return IsEmpty(value as IEnumerable);
        }

        private static bool IsEmpty(IEnumerable items)
        {
            return items == null || !items.GetEnumerator().MoveNext();
        }
    }
}
