using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Converters
{
    /// <summary>
    /// True when the bound collection is missing or holds no items, so an empty-list message can be
    /// shown in place of the list.
    /// </summary>
    public class EmptyCollectionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is IEnumerable items && !(value is string))
            {
                return !items.GetEnumerator().MoveNext();
            }

            return value == null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Emptiness says nothing about which items the collection held.
            return Binding.DoNothing;
        }
    }
}
