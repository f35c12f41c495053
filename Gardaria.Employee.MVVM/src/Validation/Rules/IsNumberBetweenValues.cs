/*
 * Validation rule that passes when a value's text parses as an int within MinValue and MaxValue,
 * both inclusive.
 */
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
	public class IsNumberBetweenValues<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public int MinValue { get; set; }

        public int MaxValue { get; set; }

        public bool Check(T value)
        {
            if (value == null)
            {
                return false;
            }

            // With MinValue 1 and MaxValue 10, "10" passes, "11" fails, and "abc" or "2.5" fail
            // here because they do not parse.
            if (!int.TryParse(value.ToString(), out int intValue)) { return false; }

            return (intValue >= MinValue && intValue <= MaxValue);
        }
    }
}
