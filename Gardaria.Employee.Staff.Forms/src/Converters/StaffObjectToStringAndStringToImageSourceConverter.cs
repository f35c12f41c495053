using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// Takes the text of any value (an enum member such as a passenger type) as the name of an
    /// image and loads it: "AdultSelected" loads "AdultSelected.svg"; a name that already has an
    /// extension is used as is. No value gives no image.
    /// </summary>
    public class StaffObjectToStringAndStringToImageSourceConverter : StaffStringToImageSourceConverter, IValueConverter
    {
        public new object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var imageName = value?.ToString();
            if (string.IsNullOrEmpty(imageName))
            {
                return null;
            }

            if (!imageName.Contains("."))
            {
                imageName += ".svg";
            }

            return base.Convert(imageName, targetType, parameter, culture);
        }

        public new object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
