/*
 * Validation rule that passes when a non-null string consists only of digits, with at least one.
 */
using Gardaria.Employee.Services.Validation;
using System.Text.RegularExpressions;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
    public class IsNumbersOnlyRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            if (value == null)
            {
                return false;
            }
            // The + needs one or more digits, so an empty string fails. "123" passes, while "12a"
            // and "-1" fail.
            if (Regex.IsMatch(value as string, @"^\d+$"))
            {
                return true;
            }
            return false;
        }
    }
}
