/*
 * Holds one additional-crew request and derives display text and permission flags from its status
 * and process codes. The constructor creates Status and Process so the flag getters can read their
 * Code at once; Crew and Seat stay null until set. With both codes left at their default 0, which
 * names no enum member, every flag is false except ManagementActive.
 */
using System;
using Gardaria.Employee.Entities.DataModel.Base;
using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew.Enum;

namespace Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew
{
    public class AdditionalCrew
    {
        public int Id { get; set; }
        public CrewAdditional Crew { get; set; }
        public AdditionalCrewStatus Status { get; set; }
        public AdditionalCrewProcess Process { get; set; }
        public DateTime FlightDateTime { get; set; }
        public DateTime CreatedOn { get; set; }
        public int FlightNumber { get; set; }
        public string LegCode { get; set; }
        public string DepartureAirport { get; set; }
        public AdditionalCrewSeat Seat { get; set; }

        public AdditionalCrew()
        {
            this.Status = new AdditionalCrewStatus();
            this.Process = new AdditionalCrewProcess();
        }

        public string FlightNumberLegCode
        {
            get
            {
                // Example: FlightNumber 1234 with LegCode "b" gives "1234 - B"; a null, empty or
                // blank LegCode gives just "1234".
                if (!string.IsNullOrWhiteSpace(LegCode)) return $"{FlightNumber} - {LegCodeUpper}";
                
                return FlightNumber.ToString();
            }
        }
        public string DepartureAirportUpper => DepartureAirport.ToUpper();

        public bool SeatIsHidden => Status.Code == AdditionalCrewStatusEnum.Pending;
        private string LegCodeUpper => LegCode.ToUpper();
        /// <summary>
        /// Through the enum aliases, Requested counts as Pending, Accepted and Confirmed as
        /// Approved, and Available as Open.
        /// </summary>
        public bool RequestActive => (Status.Code == AdditionalCrewStatusEnum.Pending || Status.Code ==AdditionalCrewStatusEnum.Approved) && (Process.Code == AdditionalCrewProcessEnum.Open || Process.Code == AdditionalCrewProcessEnum.Closed);
        public bool ManagementActive => Process.Code != AdditionalCrewProcessEnum.Completed && Process.Code != AdditionalCrewProcessEnum.Error;
        /// <summary>
        /// Needs Approved and Open; once Process moves to Closed this turns false while
        /// RequestSentToAims turns true.
        /// </summary>
        public bool CanAssingSeat => Status.Code == AdditionalCrewStatusEnum.Approved && CanChangeRequest;
        public bool CanChangeRequest => Process.Code == AdditionalCrewProcessEnum.Open;
        public bool RequestSentToAims => Process.Code == AdditionalCrewProcessEnum.Closed && Status.Code == AdditionalCrewStatusEnum.Approved;
        public string CreatedOnUtc => CreatedOn.ToString(@"HH\:mm\:ss UTC");
    }
}
