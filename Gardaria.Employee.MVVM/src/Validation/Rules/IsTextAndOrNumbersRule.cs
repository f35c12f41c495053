/*
 * Validation rule that passes when a non-null string holds only ASCII letters and digits.
 */
using System.Text.RegularExpressions;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
    public class IsTextAndOrNumbersRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            if (value == null)
            {
                return false;
            }
            // At least one character is required: "abc123" passes, while "abc 123", "ñ" and an
            // empty string fail.
            if (Regex.IsMatch(value as string, @"^[a-zA-Z0-9]+$"))
            {
                return true;
            }
            return false;
        }
    }
}
