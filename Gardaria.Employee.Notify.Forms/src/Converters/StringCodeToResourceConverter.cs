using System;
using System.Globalization;
using Gardaria.Employee.Notify.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Converters
{
    /// <summary>
    /// Shows a code through the crew area's texts: the key is the prefix given as the converter
    /// parameter followed by the code (for example "SimActivity_GeneralContent_" + "BRIEFING").
    /// A code without a text is shown as it is.
    /// </summary>
    public class StringCodeToResourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var code = value?.ToString();
            if (string.IsNullOrEmpty(code))
            {
                return string.Empty;
            }

            var text = AppResources.ResourceManager.GetString($"{parameter}{code}", culture ?? CultureInfo.CurrentUICulture);
            return string.IsNullOrEmpty(text) ? code : text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Several codes may share a text, so the code cannot be recovered from it.
            return Binding.DoNothing;
        }
    }
}
