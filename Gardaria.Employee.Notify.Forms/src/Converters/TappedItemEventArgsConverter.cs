using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Converters
{
    /// <summary>
    /// The converter for the event "ItemTapped"
    /// </summary>
    public class TappedItemEventArgsConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {               
            // Only an ItemTappedEventArgs is accepted; any other value, including null, throws
            // rather than passing a wrong object on to the bound command.
            if (!(value is ItemTappedEventArgs eventArgs))
                throw new ArgumentException("Expected SelectedEventArgs as value", "value");

            // Hands the tapped list item itself to the binding in place of the event arguments.
            return eventArgs.Item;
        }

        /// <summary>
        /// Converts a value back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotImplementedException();
    }

}
