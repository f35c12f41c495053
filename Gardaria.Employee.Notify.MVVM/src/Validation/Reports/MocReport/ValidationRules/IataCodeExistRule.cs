/*
 * Passes when the value, read as a string, equals the IataCode of an airport in MasterAirportList,
 * compared exactly and with case, and a null value fails.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Services.Validation;
using WelsaLin.Domain.Common.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Validation.Reports.MocReport.ValidationRules
{
    public class IataCodeExistRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public IEnumerable<Airport> MasterAirportList { get; set; }

        public bool Check(T value)
        {
            if (value == null) return false;
            string code = value as string;
            return MasterAirportList.Any(airport => airport.IataCode == code);
        }
    }
}
