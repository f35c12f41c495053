/*
 * Accepts a non-null string that ends, ignoring case, with either of the two fixed domain
 * suffixes; null fails.
 */
using System;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
    public class GardariaEmailRule : IValidationRule<string>
    {
        public string ValidationMessage { get; set; }

        public bool Check(string value)
        {
            if (value == null)
                return false;

            return value.ToLower().EndsWith("@airline.example")
                || value.ToLower().EndsWith("@col.airline.example");
        }
    }
}
