/*
 * Renders a filter option's label, taken from the converter parameter, as a single 15-point span:
 * Roboto-bold in #ffffff when the bool value is true, plain Roboto in #666666 when false.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    public class FilterBoolToColorAndAttributesLabelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var formatString = new FormattedString();

           
            // The value must be a boxed bool, and null throws on unboxing. The parameter must be
            // non-null, since its ToString supplies the text.
            if ((bool)value)
            {
                var font = "Roboto-bold";
                formatString.Spans.Add(new Span { Text = parameter.ToString(), FontFamily=font, ForegroundColor = Color.FromHex("#ffffff"), FontSize = 15 });
                return formatString;
                
            } 

            var unselectedFont = "Roboto";
               
            formatString.Spans.Add(new Span { Text = parameter.ToString(), FontFamily = unselectedFont, ForegroundColor = Color.FromHex("#666666"), FontSize = 15 });

            return formatString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
