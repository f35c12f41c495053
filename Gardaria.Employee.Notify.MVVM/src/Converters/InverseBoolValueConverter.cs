/*
 * An MvvmCross converter that negates a bound boolean from source to view; only Convert is
 * overridden here.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace Gardaria.Employee.Notify.MVVM.Converters
{
    /// <summary>
    /// Inverse a bool value
    /// </summary>
    public class InverseBoolValueConverter : MvxValueConverter<bool, bool>
    {
        protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return !value;
        }
    }
}
