/*
 * Validation rule that passes when a non-null string value is a nine-digit number matching the
 * pattern below.
 */
using Gardaria.Employee.Services.Validation;
using Xamarin.Forms;
using System.Text.RegularExpressions;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
    public class ES_PhoneNumberRule<T> : IValidationRule<T> 
    {
        /// <summary>
        /// Nine digits: a 6 followed by any digit, or a 7 followed by 1–9, then seven more digits.
        /// For example, 612345678 passes and 701234567 fails.
        /// </summary>
        private const string _ES = @"^(?:6[0-9]|7[1-9])[0-9]{7}$";
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            if (value == null)
            {
                return false;
            }

            string phoneNumber = value as string;
            Regex regex = new Regex(_ES);

            return (regex.Match(phoneNumber).Success);
        }
    }
}
