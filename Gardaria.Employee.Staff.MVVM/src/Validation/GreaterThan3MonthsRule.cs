/*
 * Passes only dates later than today minus three months. Null fails, and a non-DateTime value
 * becomes null through the cast, which makes the comparison false.
 */
using System;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Staff.MVVM.Validation
{
    public class GreaterThan3MonthsRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            if (value == null)
            {
                return false;
            }

            return (value as DateTime?) > DateTime.Today.AddMonths(-3);
        }
    }
}
