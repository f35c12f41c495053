/*
 * Validation rule that passes when a value's text parses as a double greater than zero: "0" fails
 * and "0.5" passes.
 */
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
	public class MoreThanZeroRule<T> : IValidationRule<T>
	{
		public string ValidationMessage { get; set; }

	    public bool Check(T value)
		{
		    var valid = double.TryParse(value.ToString(), out var valueLevel);

		    return valid && (valueLevel > 0d);
		}
	}
}
