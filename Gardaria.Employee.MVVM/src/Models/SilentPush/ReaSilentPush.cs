using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.MVVM.Models.SilentPush.Attributes;
using Gardaria.Employee.MVVM.Models.SilentPush.Base;
using Gardaria.Employee.MVVM.Models.SilentPush.Enum;
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using WelsaLin.Domain.Calendar.ValueObject.Base;
using WelsaLin.Domain.Permissions.ValueObject;
using WelsaLin.UseCases.Calendar;
using WelsaLin.UseCases.Permissions;

namespace Gardaria.Employee.MVVM.Models.SilentPush
{
    /// <summary>
    /// REA silent push: new slot times (CTOT, TSAT, TOBT) and the REA flag for one flight leg,
    /// named by flight number, operation date and departure.
    /// </summary>
    [SilentPushForEnum(SilentPushType.REA)]
    public class ReaSilentPush : SilentPushBase
    {
        #region Last push received

        /// <summary>
        /// The last REA push whose flight was found in the stored calendar; the flight screen
        /// opened from the notification rebuilds itself from it.
        /// </summary>
        public static ReaSilentPush LastSilentPush { get; private set; }

        /// <summary>
        /// The stored duty that holds the flight of LastSilentPush.
        /// </summary>
        public static FlightActivity Activity { get; private set; }

        /// <summary>
        /// The stored calendar LastSilentPush was matched against.
        /// </summary>
        public static WelsaLin.Domain.Calendar.ValueObject.Base.Calendar Calendar { get; private set; }

        /// <summary>
        /// The user's stored permissions when LastSilentPush arrived; empty when none were stored.
        /// </summary>
        public static IEnumerable<Functionality> Permissions { get; private set; }

        #endregion

        #region Payload

        public short FlightNumber { get; set; }
        public DateTime OperationDate { get; set; }
        public string Departure { get; set; }
        public bool ReaIsActive { get; set; }
        public DateTime? Ctot { get; set; }
        public DateTime? Tsat { get; set; }
        public DateTime? Tobt { get; set; }

        #endregion

        /// <summary>
        /// Finds the push's flight in the calendar stored on the device and, when it is there, keeps
        /// this push with that duty, the calendar and the stored permissions as the last one
        /// received. A push for a flight the device does not hold changes nothing.
        /// </summary>
        public override async Task OnSilentPushRecived()
        {
            var calendarResult = await Mvx.IoCProvider.Resolve<GetCalendarFromLocalApplicationService>().ExecuteAsync();
            if (!calendarResult.IsSuccess || calendarResult.Data?.Days == null)
            {
                return;
            }

            var activity = calendarResult.Data.Days
                .Activities<FlightActivity>(a => a.FlightDetails != null && a.FlightDetails.Any(IsPushFlight))
                .FirstOrDefault();
            if (activity == null)
            {
                return;
            }

            var permissionsResult = await Mvx.IoCProvider.Resolve<GetFunctionalitiesPermissionsSavedInLocalApplicationService>().ExecuteAsync();

            Calendar = calendarResult.Data;
            Activity = activity;
            Permissions = permissionsResult.IsSuccess && permissionsResult.Data != null
                ? permissionsResult.Data.ToList()
                : new List<Functionality>();
            LastSilentPush = this;
        }

        private bool IsPushFlight(WelsaLin.Domain.Flights.ValueObject.Base.FlightExtended flight)
        {
            return flight.FlightNumber == FlightNumber
                && flight.OperationDate.Date == OperationDate.Date
                && flight.Departure == Departure;
        }
    }
}
