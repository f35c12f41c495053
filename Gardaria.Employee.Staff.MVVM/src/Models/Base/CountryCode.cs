/*
 * Plain data holder pairing a country with its code, an icon file and a string validation rule.
 */
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Staff.MVVM.Models.Base
{
    public class CountryCode
    {
        public string Country { get; set; }
        public string Code { get; set; }
        public string SvgIcon { get; set; }
        public IValidationRule<string> Validation { get; set; }
    }
}
