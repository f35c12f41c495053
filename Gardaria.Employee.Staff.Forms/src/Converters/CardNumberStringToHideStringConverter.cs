/*
 * Masks a card number for display by replacing each run of four digits within the first twelve
 * characters with "**** " and leaving the rest visible.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    public class CardNumberStringToHideStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var response = string.Empty;

            if(value != null)
            {
                var cardNumber = value as string;

                if (cardNumber != null)
                {
                    if (cardNumber.Length <= 12)
                    {
                        // With twelve characters or fewer, nothing stays unmasked after the
                        // groups: "12345" becomes "**** 5". Runs shorter than four digits pass
                        // through unchanged.
                        response = Regex.Replace(cardNumber, "[0-9]{4}", "**** ");
                    }
                    else
                    {
                        // Example: "1234567812345678" splits into "123456781234" and "5678",
                        // giving "**** **** **** 5678".
                        var firstPart = cardNumber.Substring(0, 12);
                        var secondPart = cardNumber.Substring(12, cardNumber.Length - 12);

                        response = Regex.Replace(firstPart, "[0-9]{4}", "**** ") + secondPart;
                    }
                }
            }

            return response;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
