/*
 * Accepts a flight number of four or five digits, or of three to five digits followed by one
 * letter, such as "1234" or "123A"; null, empty, short or over-long values fail.
 */
using System.Linq;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Notify.MVVM.Validation
{
    public class FlightNumberWithLegCodeRule
        : IValidationRule<string>
    {
        public string ValidationMessage { get; set; }

        public bool Check(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            if (value.Length <= 3)
            {
                return false;
            }

            if (value.All(char.IsDigit) && value.Length <= 5)
            {
                return true;
            }

            if (value.Length > 6)
            {
                return false;
            }

            // For "123456", six digits, the prefix "12345" passes but '6' is no letter, so the
            // value fails.
            var substring = value.Substring(0, value.Length - 1);
            var lastChar = value.LastOrDefault();

            if (substring.All(char.IsDigit) && char.IsLetter(lastChar))
            {
                return true;
            }

            return false;
        }
    }
}
