using System;

namespace WelsaLin.Domain.HopOn.ValueObject
{
    /// <summary>
    /// An open route (uncrewed duty) a crew member can ask to fly, or one already asked for with
    /// its request status. Dates are UTC.
    /// </summary>
    public class HopOnRoute
    {
        public string UncrewedDutyKey { get; set; }

        public string RouteName { get; set; }

        public string Rank { get; set; }

        public DateTime StartRouteDate { get; set; }

        public DateTime EndRouteDate { get; set; }

        public DateTime PublishedOn { get; set; }

        public HopOnStatus Status { get; set; }

        /// <summary>
        /// A request still in play: not rejected and its route not started yet.
        /// </summary>
        public bool IsActive => Status != HopOnStatus.Rejected && StartRouteDate > DateTime.UtcNow;
    }
}
