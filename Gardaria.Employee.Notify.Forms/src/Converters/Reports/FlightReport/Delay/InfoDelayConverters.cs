using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Converters.Reports.FlightReport.Delay
{
    /// <summary>
    /// Background of an information frame: pale green while the checked answers are valid, pale
    /// red while they are not.
    /// </summary>
    public class BackgroundColorInfoDelayConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool isValid && isValid ? Color.FromHex("#DEF3F1") : Color.FromHex("#FEE2E1");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// Icon of an information frame: the green information icon while valid, the error icon
    /// otherwise.
    /// </summary>
    public class ImageInfoDelayConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool isValid && isValid ? "green_info_icon.svg" : "errorInfo.svg";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// Text colour of an information frame: green while valid, red otherwise.
    /// </summary>
    public class TextColorInfoDelayConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool isValid && isValid ? Color.FromHex("#0DA399") : Color.FromHex("#F43B38");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
