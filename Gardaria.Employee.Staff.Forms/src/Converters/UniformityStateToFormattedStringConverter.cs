using System;
using System.Globalization;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Extensions;
using Gardaria.Employee.Staff.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// Status of a uniform order as a coloured text, like the holiday statuses: the translated
    /// name of the status, olive once delivered (home or at base), the alert colour when cancelled
    /// or expired, grey while the order is on its way. No status gives an empty text.
    /// </summary>
    public class UniformityStateToFormattedStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var formatString = new FormattedString();
            if (!(value is OrderStatus status) || status == OrderStatus.None)
            {
                return formatString;
            }

            Color color;
            switch (status)
            {
                case OrderStatus.Delivered:
                case OrderStatus.DeliveredHome:
                case OrderStatus.PickUp:
                    color = Color.FromHex("#999900");
                    break;
                case OrderStatus.Cancelled:
                case OrderStatus.Expired:
                    color = Color.FromHex("#d2460c");
                    break;
                default:
                    color = Color.FromHex("#999999");
                    break;
            }

            var key = status.GetTraslationKey();
            var text = string.IsNullOrEmpty(key) ? null : AppResources.ResourceManager.GetString(key, AppResources.Culture);
            formatString.Spans.Add(new Span
            {
                Text = text ?? status.ToString(),
                ForegroundColor = color,
                FontSize = 12,
                BackgroundColor = Color.Transparent,
                FontFamily = "Roboto-medium"
            });
            return formatString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
