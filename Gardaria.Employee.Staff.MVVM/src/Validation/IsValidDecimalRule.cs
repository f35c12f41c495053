/*
 * Accepts digits with at most one dot that has digits on both sides, such as "7" or "12.5". The
 * values "12.", ".5", "1,5" and null all fail.
 */
using System.Text.RegularExpressions;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Staff.MVVM.Validation
{
    public class IsValidDecimalRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            if (value == null)
            {
                return false;
            }

            var valueNumber = value as string;
            var match = Regex.Match(valueNumber, @"^(\d+\.)?\d+$");
            return match.Success && match.Value != "";
        }
    }
}
