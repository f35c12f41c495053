using Gardaria.Employee.Services.Validation;
using Xamarin.Forms;
using System.Text.RegularExpressions;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
	/// <summary>
	/// Accepts a local part and a domain made of word characters, dots and hyphens, ending in
	/// suffixes of two or more characters.
	/// </summary>
	public class EmailRule<T> : IValidationRule<T>
	{
        public string ValidationMessage { get; set; }

		public bool Check(T value)
		{
			if (value == null)
			{
				return false;
			}

			// A non-string T gives null here.
			string email = value as string;
            Regex regex = new Regex(@"^([\w\.\-]+)@([\w\.\-]+)((\.(\w){2,})+)$");

            return (regex.Match(email).Success);
		}
	}
}
