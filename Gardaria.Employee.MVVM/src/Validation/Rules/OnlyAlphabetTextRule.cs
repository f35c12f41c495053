using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
    /// <summary>
    /// Null passes. Otherwise only letters and whitespace are allowed, including non-ASCII letters.
    /// </summary>
    public class OnlyAlphabetTextRule : IOnChangeValidation<string>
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

            // An empty string passes because it holds no character that breaks the rule.
            return !value.Any(c => !char.IsLetter(c) && !char.IsWhiteSpace(c));
        }

        #endregion Implementation of IValidationRule<in string>
    }
}
