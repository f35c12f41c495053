using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Converters
{
    /// <summary>
    /// Turns the name of a member of <typeparamref name="TEnum"/> (for example a command parameter
    /// written in XAML) into that member, ignoring case; a member converts back to its name. Text
    /// that names no member gives the enum's default value.
    /// </summary>
    public class StringToEnumConverter<TEnum> : IValueConverter where TEnum : struct
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TEnum member)
            {
                return member;
            }

            return Enum.TryParse<TEnum>(value?.ToString(), true, out var parsed) ? parsed : default(TEnum);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString();
        }
    }
}
