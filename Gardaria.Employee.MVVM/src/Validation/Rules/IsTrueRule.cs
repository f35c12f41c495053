/*
 * Validation rule for a boolean that passes exactly when the value is true.
 */
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
    public class IsTrueRule : IValidationRule<bool>
    {
        public string ValidationMessage { get; set; }

        public bool Check(bool value)
        {
            return (value);
        }
    }
}
