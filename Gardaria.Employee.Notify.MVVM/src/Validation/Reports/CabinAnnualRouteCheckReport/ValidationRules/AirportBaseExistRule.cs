/*
 * Passes when the value, read as a string, equals the BaseName of an entry in
 * MasterAirportBaseList, and a null value fails. The comparison is exact and case-sensitive.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Services.Validation;
using WelsaLin.Domain.Common.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Validation.Reports.CabinAnnualRouteCheckReport.ValidationRules
{
    public class AirportBaseExistRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public IEnumerable<AirportBase> MasterAirportBaseList { get; set; }

        public bool Check(T value)
        {
            if (value == null) return false;
            string airBaseName = value as string;
            return MasterAirportBaseList.Any(airBase => airBase.BaseName == airBaseName);
        }
    }
}
