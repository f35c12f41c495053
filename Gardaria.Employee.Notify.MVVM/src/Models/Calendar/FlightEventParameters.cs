/*
 * Carries what a flight activity screen needs: the activity, its deferreds, cabin services and
 * registration data, plus the user's functionalities. The two permission flags each check for one
 * functionality code, Deferreds or REA, and read Functionalities without a null check.
 */
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using WelsaLin.Domain.Calendar.ValueObject.CabinServices;
using WelsaLin.Domain.Calendar.ValueObject.Deferreds;
using WelsaLin.Domain.Calendar.ValueObject.RegistrationData;
using WelsaLin.Domain.Permissions.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Models.Calendar
{
    public class FlightEventParameters
    {
        public WelsaLin.Domain.Calendar.ValueObject.Activities.FlightActivity Activity { get; set; }

        public List<Deferred> Deferreds { get; set; }

        public List<Functionality> Functionalities { get; set; }

        public IEnumerable<CabinService> CabinServices { get; set; }

        public IEnumerable<RegistrationData> RegistrationsData { get; set; }

        public bool HasDeferredPermissions => Functionalities.Any(p => p.Code == "Deferreds");

        public bool HaseREAPermissions=> Functionalities.Any(p => p.Code == "REA");
    }
}
