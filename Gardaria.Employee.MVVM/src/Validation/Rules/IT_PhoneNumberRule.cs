/*
 * Checks that a value is a ten-digit phone number string by matching it against one anchored
 * pattern; a null value fails before any match is tried.
 */
using Gardaria.Employee.Services.Validation;
using Xamarin.Forms;
using System.Text.RegularExpressions;

namespace Gardaria.Employee.MVVM.Validation.Rules
{
    /// <summary>
    /// Ten digits: 3, then 1-6, then any digit, then seven digits. Example: 3121234567.
    /// </summary>
    public class IT_PhoneNumberRule <T> : IValidationRule<T>
    {
        /// <summary>
        /// The anchors reject spacing or a prefix, so "312 123 4567" fails though its digits alone
        /// would match.
        /// </summary>
        private const string _IT = @"^((3[1-6][0-9]))(\d{7})$";
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            if (value == null)
            {
                return false;
            }

            // A non-string T gives null here.
            string phoneNumber = value as string;
            Regex regex = new Regex(_IT);

            return (regex.Match(phoneNumber).Success);
        }
    }
}
