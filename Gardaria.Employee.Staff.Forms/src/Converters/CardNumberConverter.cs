using Gardaria.Employee.Staff.MVVM.Models.Travels.Card;
using System;
using System.Linq;
using System.Text;
using System.Globalization;
using Xamarin.Forms;
using System.Text.RegularExpressions;

namespace Gardaria.Employee.Staff.Forms.Converters
{
    /// <summary>
    /// Formats and unformats a card number in the format
    /// XXXX XXXX XXXX XXXX
    /// </summary>
    /// <example>
    /// 
    /// Basic usage
    /// <code>
    /// CardNumberConverter.FormatBack("1234 1234_1234\.1234");
    /// //> 1234123412341234
    /// </code>
    /// Uses a regular expression to remove all non-digit characters.
    /// 
    /// <code>
    /// CardNumberConverter.Format("1234123412341234");
    /// //> 1234 1234 1234 1234
    /// </code>
    /// Uses StringBuilder.Insert(int,string) from the fourth character to the nth, inserting a space every fourth character.
    /// 
    /// <code>
    /// CardNumberConverter.AmexFormat("1234123");
    /// //> 1234 123
    /// CardNumberConverter.AmexFormat("12341234");
    /// //> 1234 1234
    /// CardNumberConverter.AmexFormat("123412341234123");
    /// //> 1234 123412 34123
    /// </code>
    /// AmEx cards have a different layout from other major cards:
    /// XXXX XXXXXX XXXXX
    /// </example>
    /// <remarks>
    /// Can be new'ed up as a resource for Xaml-bindings (typical value converter case)
    /// <code>&lt;converters:CardNumberConverter x:Key="creditCardConverter" /&gt;</code>  
    /// Can be invoked on demand as CardNumberConverter.FormatBack(...)
    /// </remarks>
    public class CardNumberConverter : IValueConverter {
        /// <summary>
        /// Settable so callers can swap the layout, for example to AmexFormat. It is static, so a
        /// change affects every instance and every static caller.
        /// </summary>
        public static Func<string, string> Format { get; set; } = DefaultFormat;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // value.ToString() throws on a null binding value.
            return Format(value.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return FormatBack(value.ToString());
        }

        public static string FormatBack(string formattedInput) {
            return Regex.Replace(formattedInput, @"\D", "");
        }

        public static string DefaultFormat(string value) {
            // Non-digits are stripped first, so input that is already grouped is not spaced twice.
            var stringBuilder = new StringBuilder(Regex.Replace(value, @"\D", ""));
            // Spaces are inserted from the highest position down so earlier indexes stay valid.
            // Length / 4 slots are used, so "1234123412341234" gets inserts at 16, 12, 8 and 4.
            foreach (var insert in Enumerable.Reverse(Enumerable.Range(0, stringBuilder.Length / 4)))
                stringBuilder.Insert(4 * insert + 4, " ");
            // Trim removes the space appended after the final full group, for example when the
            // length is an exact multiple of four.
            return stringBuilder.ToString().Trim();
        }

        public static string AmexFormat(string value) {
            var digitsOnly = Regex.Replace(value, @"\D", "");

            // Four digits or fewer need no separator.
            if (digitsOnly.Length < 5)
                return digitsOnly;

            // Up to ten digits gives two groups, 4 and the rest. Longer input splits 4, 6 and the
            // rest, so "123412341234123" becomes "1234 123412 34123".
            return digitsOnly.Length <= 10 
                ? $"{digitsOnly.Substring(0, 4)} {digitsOnly.Substring(4)}" 
                : $"{digitsOnly.Substring(0, 4)} {digitsOnly.Substring(4, 6)} {digitsOnly.Substring(10)}";
        }
    }
}
