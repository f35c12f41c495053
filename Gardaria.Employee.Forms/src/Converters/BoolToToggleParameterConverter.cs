using MvvmCross.Converters;
using System;
using System.Collections;
using System.Globalization;

namespace Gardaria.Employee.Forms.Converters
{
    /// <summary>
    /// Picks one of two values given as the binding parameter: the first for true, the second for
    /// false (or a missing value). For example { "checked.svg", "unchecked.svg" } gives
    /// "unchecked.svg" for false. The parameter may be any list (texts, colours, drawables).
    /// </summary>
    public class BoolToToggleParameterConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var options = parameter as IList ?? throw new ArgumentException("The parameter must be a list of two values.", nameof(parameter));

            return value is bool flag && flag ? options[0] : options[1];
        }
    }
}
