/*
 * Maps a bound bool to a view visibility: true shows the view and false removes it from layout
 * (Gone). A null or non-bool value throws on the cast, and converting back is not supported.
 */
using System;
using System.Globalization;

using Android.Views;
using MvvmCross.Converters;

namespace Gardaria.Employee.Droid.Converters
{
    public class InvertedVisibilityValueConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool)value ? ViewStates.Visible : ViewStates.Gone;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
