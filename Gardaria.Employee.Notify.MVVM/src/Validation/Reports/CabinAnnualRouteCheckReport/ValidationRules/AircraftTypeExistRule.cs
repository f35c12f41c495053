/*
 * Passes when the value, read as a string, equals the IataCode of an aircraft type in
 * MasterAircraftTypesList, and a null value fails. Matching uses string equality, so case must
 * agree.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Services.Validation;
using WelsaLin.Domain.Common.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Validation.Reports.CabinAnnualRouteCheckReport.ValidationRules
{
    public class AircraftTypeExistRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public IEnumerable<AircraftType> MasterAircraftTypesList { get; set; }
        public bool Check(T value)
        {
            if (value == null) return false;
            string aircraftTypeIataCode = value as string;
            return MasterAircraftTypesList.Any(aircraft => aircraft.IataCode == aircraftTypeIataCode);
        }
    }
}
