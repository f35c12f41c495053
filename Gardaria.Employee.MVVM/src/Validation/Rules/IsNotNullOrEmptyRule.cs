/*
 * Validation rule that passes when a value's text form has at least one non-whitespace character.
 * Null fails.
 */
using System;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
    [Serializable]
    public class IsNotNullOrEmptyRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            // Workaround to compare strings whitespaces as null like a string.Empty
            if (value == null)
            {
                return false;
            }

            // The check goes through ToString, so a number such as 0 passes, while "" and "   "
            // fail.
            return !string.IsNullOrWhiteSpace(value?.ToString());
        }
    }
}
