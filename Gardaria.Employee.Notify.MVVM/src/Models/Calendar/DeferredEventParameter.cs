/*
 * Carries a deferred item and the user's functionalities; each permission flag checks for one
 * functionality code, and Functionalities must not be null when read.
 */
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Calendar.ValueObject.Deferreds;
using WelsaLin.Domain.Permissions.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Models.Calendar
{
    public class DeferredEventParameter
    {
        public Deferred Deferred { get; set; }

        public List<Functionality> Functionalities { get; set; }

        public bool HasHil1Permission => Functionalities.Any(p => p.Code == "DeferredsHil1");

        public bool HasHil2Permission => Functionalities.Any(p => p.Code == "DeferredsHil2");
    }
}
