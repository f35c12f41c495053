/*
 * Validation rule that passes when a non-null string value is a nine-digit number matching the
 * pattern below.
 */
using Gardaria.Employee.Services.Validation;
using Xamarin.Forms;
using System.Text.RegularExpressions;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
    public class FR_PhoneNumberRule<T> : IValidationRule<T>
    {
        /// <summary>
        /// Nine digits: the first is 1–9, followed by four pairs of digits. For example, 612345678
        /// passes, while 0612345678 fails because of its leading zero and tenth digit.
        /// </summary>
        private const string _FR = @"^[1-9](\d{2}){4}$";
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            if (value == null)
            {
                return false;
            }

            string phoneNumber = value as string;
            Regex regex = new Regex(_FR);

            return (regex.Match(phoneNumber).Success);
        }
    }
}
