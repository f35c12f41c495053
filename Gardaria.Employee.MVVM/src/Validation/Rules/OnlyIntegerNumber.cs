using Gardaria.Employee.Services.Validation;
using System.Linq;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
    /// <summary>
    /// Null and empty pass. char.IsNumber also accepts numeric characters that are not ASCII
    /// digits.
    /// </summary>
    public class OnlyIntegerNumber : IOnChangeValidation<string>
	{
		#region Implementation of IValidationRule<in string>

        /// <summary>
        /// The message to return if validation fails.
        /// </summary>
    	public string ValidationMessage { get; set; }

        /// <summary>
        /// Execute validation according to the particular rule.
        /// </summary>
        /// <param name="value">Value to validate.</param>
        public bool Check(string value)
		{
		    if (value == null)
		    {
		        return true;
		    }

			return !value.Any(c => !char.IsNumber(c));
		}

		#endregion
	}
}
