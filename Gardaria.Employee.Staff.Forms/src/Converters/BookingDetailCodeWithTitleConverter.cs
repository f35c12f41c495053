using System;
using System.Globalization;
using Gardaria.Employee.Staff.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// Shows a booking code after its title: the title (the ConverterParameter, translated when it
    /// is a resource key) in regular weight, then the code in bold, e.g. "PNR: ABC123".
    /// </summary>
    public class BookingDetailCodeWithTitleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var formatString = new FormattedString();
            var title = parameter as string;
            if (!string.IsNullOrEmpty(title))
            {
                title = AppResources.ResourceManager.GetString(title, AppResources.Culture) ?? title;
                formatString.Spans.Add(new Span { Text = $"{title}: ", FontFamily = "Roboto" });
            }

            formatString.Spans.Add(new Span { Text = value?.ToString() ?? string.Empty, FontFamily = "Roboto-bold", FontAttributes = FontAttributes.Bold });
            return formatString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
