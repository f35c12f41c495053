/*
 * Validation rule that passes when the list's Count equals ExactNumberOfItems. There is no null
 * check, so value must be set.
 */
using System.Collections;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
	public class HasExactNumberOfItemsRule<T> : IValidationRule<T> where T: IList
	{
		public string ValidationMessage { get; set; }

		public int ExactNumberOfItems { get; set; }

		public bool Check(T value)
		{
			return value.Count == ExactNumberOfItems;
		}
	}
}
