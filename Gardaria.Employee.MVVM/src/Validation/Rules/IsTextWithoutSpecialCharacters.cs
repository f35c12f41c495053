/*
 * Validation rule that passes when a non-null string holds only ASCII letters, spaces and
 * characters in the U+00C0–U+00FF range.
 */
using System.Text.RegularExpressions;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
    public class IsTextWithoutSpecialCharacters<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            if (value == null)
            {
                return false;
            }
            // The * quantifier lets an empty string pass. "José Ruiz" passes and "Ana-2" fails.
            if (Regex.IsMatch(value as string, @"^[a-zA-Z \u00C0-\u00FF]*$"))
            {
                return true;
            }
            return false;
        }
    }
}
