/*
 * Generic validation rule that passes only when a non-null value is found in Collection, using the
 * default equality of T.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
	public class BelongsToCollectionRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public IEnumerable<T> Collection { get; set; }

		public bool Check(T value)
		{
            if (value == null)
            {
                return false;
            }

            // Collection must be set before Check runs, because Contains is called on it directly.
            return (Collection.Contains(value));
		}
    }
}
