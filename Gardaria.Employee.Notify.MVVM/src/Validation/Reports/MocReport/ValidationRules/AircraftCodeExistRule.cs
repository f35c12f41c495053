/*
 * Passes when the value, read as a string, matches an aircraft's AircraftRegistrationId in
 * MasterAircraftList exactly, including case, and a null value fails. ValidatableMocReport uses
 * this rule for its aircraft field.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Services.Validation;
using WelsaLin.Domain.Common.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Validation.Reports.MocReport.ValidationRules
{
    public class AircraftCodeExistRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public IEnumerable<Aircraft> MasterAircraftList { get; set; }

        public bool Check(T value)
        {
            if (value == null) return false;
            string code = value as string;
            return MasterAircraftList.Any(aircraft => aircraft.AircraftRegistrationId == code);
        }

    }
}
