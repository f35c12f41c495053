/*
 * Validation rule that passes when a non-null value converts to a 32-bit integer.
 */
using System;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
	public class IsIntegerRule<T> : IValidationRule<T>
	{
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            if (value == null)
            {
                return false;
            }

            // Any conversion exception counts as invalid: "1.5" and "3000000000" fail, while a
            // double 1.5 passes because Convert rounds it.
            try
            {
                Convert.ToInt32(value);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
	}
}
