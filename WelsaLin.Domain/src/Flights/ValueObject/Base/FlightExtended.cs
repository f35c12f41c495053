using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using SQLiteNetExtensions.Attributes;
using WelsaLin.CrossCutting;
using WelsaLin.Domain.Calendar.ValueObject.Activities.Flight;
using WelsaLin.Domain.Calendar.ValueObject.Settings;
using WelsaLin.Domain.Common.ValueObject;

namespace WelsaLin.Domain.Flights.ValueObject.Base
{

    /// <summary>
    /// Flight with full schedule, airports and crew details. Equality is by operation date,
    /// departure, carrier id, leg code and flight number, so two copies with different times or
    /// stands still count as equal.
    /// </summary>
    public class FlightExtended : BaseFlight, IEquatable<FlightExtended>
    {

        /// <summary>
        /// Delay of arrival kind.
        /// </summary>
        private const string ArrivalFlightDelayKind = "Arrival";

        /// <summary>
        /// Delay of departure kind.
        /// </summary>
        private const string DepartureFlightDelayKind = "Departure";

        #region BaseDataExtended

        public string Arrival { get; set; }

        /// <summary>
        /// SQLiteNetExtensions stores the object as serialized text in the named string column;
        /// each Blobbed property here is that backing column and must keep its name.
        /// </summary>
        [TextBlob(nameof(AircraftBlobbed))]
        public Aircraft Aircraft { get; set; }

        public string AircraftBlobbed { get; set; }

        public DateTime? ScheduledTimeOfDeparture { get; set; }

        public DateTime? ScheduledTimeOfArrival { get; set; }

        public DateTime? EstimatedTimeOfDeparture { get; set; }

        public DateTime? EstimatedTimeOfArrival { get; set; }

        public DateTime? ActualTimeOfDeparture { get; set; }

        public DateTime? ActualTimeOfArrival { get; set; }

        [TextBlob(nameof(PaxsBlobbed))]
        public Paxs Paxs { get; set; }

        public string PaxsBlobbed { get; set; }

        public bool IsDepartureSchengen { get; set; }

        public bool IsArrivalSchengen { get; set; }

        public bool LandingCards { get; set; }

        [TextBlob(nameof(LanguagesBlobbed))]
        public IEnumerable<Language> Languages { get; set; }

        public string LanguagesBlobbed { get; set; }

        [Obsolete("Use TurnAroundTime instead")]
        public TimeSpan TurnarroundTime { get; set; }

        public string Comments { get; set; }

        [TextBlob(nameof(FlightServiceTypeBlobbed))]
        public FlightServiceType FlightServiceType { get; set; }

        public string FlightServiceTypeBlobbed { get; set; }

        public string ServiceType { get; set; }

        public string StringServiceType { get; set; }

        public string ArrivalStand { get; set; }

        [TextBlob(nameof(ArrivalAirportBlobbed))]
        public Airport ArrivalAirport { get; set; }

        public string ArrivalAirportBlobbed { get; set; }

        [TextBlob(nameof(DepartureAirportBlobbed))]
        public Airport DepartureAirport { get; set; }

        public string DepartureAirportBlobbed { get; set; }

        [TextBlob(nameof(CarrierBlobbed))]
        public Carrier Carrier { get; set; }

        public string CarrierBlobbed { get; set; }

        public bool IsDepartureInternational { get; set; }

        public bool IsArrivalInternational { get; set; }

        [TextBlob(nameof(FlightCrewDetailsBlobbed))]
        public IEnumerable<CrewFlightDetail> CrewDetails { get; set; }

        public string FlightCrewDetailsBlobbed { get; set; }

        [TextBlob(nameof(TrafficControlTimeBlobbed))]
        public FlightTrafficControlTime TrafficControlTime { get; set; }

        public string TrafficControlTimeBlobbed { get; set; }

        public bool IsSchengen { get; set; }

        public TimeSpan? BlockTime { get; set; }

        public DateTime? DepartureTimeLimit { get; set; }

        public TimeSpan? TurnAroundTime { get; set; }

        public IEnumerable<FlightDelay> FlightDelays { get; set; }

        public Parking Parking { get; set; }

        #endregion

        #region Equals

        /// <summary>
        /// Throws on a null argument, since other is read without a check. Carrier ids compare
        /// equal when both carriers are null.
        /// </summary>
        public bool Equals(FlightExtended other)
        {
            var sameDate = OperationDate == other.OperationDate;
            var sameDeparture = Departure == other.Departure;
            var sameCarrier = Carrier?.CarrierId == other.Carrier?.CarrierId;
            var sameLeg = LegCode == other.LegCode;
            var sameFlight = FlightNumber == other.FlightNumber;

            return sameDate && sameDeparture && sameCarrier && sameLeg && sameFlight;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Formats flight service type to a short and descriptive text to represent an element in a list
        /// </summary>
        public string FormattedFlightServiceType
        {
            get
            {
                if (FlightServiceType != null)
                {
                    return FlightServiceType?.Code + " - " + FlightServiceType?.Description;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Convert the ScheduledTimeOfDeparture value to setting timezone selected
        /// </summary>
        /// <returns>Datetime of the schedule time of departure converted</returns>
        public DateTime? ScheduledTimeOfDepartureBySettings
        {
            get
            {
                // DepartureAirport must be set, as its offset is read without a null check. The
                // arrival and display getters below share this rule for their airport.
                return CalendarSettings.ToSettingsDateTime(this.ScheduledTimeOfDeparture, this.DepartureAirport.TimeZoneOffset);
            }
        }

        /// <summary>
        /// Convert the ScheduledTimeOfArrival value to setting timezone selected
        /// </summary>
        /// <returns>Datetime of the schedule time of arrival converted</returns>
        public DateTime? ScheduledTimeOfArrivalBySettings
        {
            get
            {
                return CalendarSettings.ToSettingsDateTime(this.ScheduledTimeOfArrival, this.ArrivalAirport.TimeZoneOffset);
            }
        }
        /// <summary>
        /// Gets last time of departure
        /// </summary>
        public DateTime? LastTimeOfDeparture
        {
	        get
			{
				// Prefers actual, then estimated, then scheduled time; null only when all three
				// are null.
				return this.ActualTimeOfDeparture ?? this.EstimatedTimeOfDeparture ?? this.ScheduledTimeOfDeparture;
			}
		}

        /// <summary>
        /// Gets the last time of departure formatted 'A for Actual', 'E for Estimated' and 'S for Scheduled'
        /// </summary>
        public string LastTimeOfDepartureFormated
        {
	        get
			{
		        // The prefix letter names which of the three times was used, in the same order as
		        // LastTimeOfDeparture.
		        if (this.ActualTimeOfDeparture == null)
		        {
			        if (this.EstimatedTimeOfDeparture == null)
			        {
				        return $"S {CalendarSettings.ToSettingsDateTime(this.ScheduledTimeOfDeparture, this.DepartureAirport.TimeZoneOffset):HH:mm}";
			        }

			        return $"E {CalendarSettings.ToSettingsDateTime(this.EstimatedTimeOfDeparture, this.DepartureAirport.TimeZoneOffset):HH:mm}";
		        }

		        return $"A {CalendarSettings.ToSettingsDateTime(this.ActualTimeOfDeparture, this.DepartureAirport.TimeZoneOffset):HH:mm}";
	        }
        }

        /// <summary>
        /// Gets last time of arrival
        /// </summary>
        public DateTime? LastTimeOfArrival
        {
	        get
			{
				return this.ActualTimeOfArrival ?? this.EstimatedTimeOfArrival ?? this.ScheduledTimeOfArrival;
			}
		}

        /// <summary>
        /// Gets the last time of arrival formatted 'A for Actual', 'E for Estimated' and 'S for Scheduled'
        /// </summary>
        public string LastTimeOfArrivalFormated
        {
	        get
			{
		        if (this.ActualTimeOfArrival == null)
		        {
					if (this.EstimatedTimeOfArrival == null)
					{
						return $"S {CalendarSettings.ToSettingsDateTime(this.ScheduledTimeOfArrival, this.ArrivalAirport.TimeZoneOffset):HH:mm}";
					}
					
			        return $"E {CalendarSettings.ToSettingsDateTime(this.EstimatedTimeOfArrival, this.ArrivalAirport.TimeZoneOffset):HH:mm}";
				}

		        return $"A {CalendarSettings.ToSettingsDateTime(this.ActualTimeOfArrival, this.ArrivalAirport.TimeZoneOffset):HH:mm}";
			}
        }

        /// <summary>
        /// Gets departures times formatted in format: HH:mm (S) - HH:mm (E) - HH:mm (A)
        /// </summary>
        public virtual string FormattedDepartureTimes
        {
            get
            {
                var stringBuilder = new StringBuilder();

                // When the scheduled time is missing the text starts with " - ", because each
                // later part adds its own separator.
                if (ScheduledTimeOfDeparture != null)
                {
                    stringBuilder.Append($"{CalendarSettings.ToSettingsDateTime(this.ScheduledTimeOfDeparture, this.DepartureAirport.TimeZoneOffset):HH:mm} (S)");
                }

                if (EstimatedTimeOfDeparture != null)
                {
                    stringBuilder.Append($" - {CalendarSettings.ToSettingsDateTime(this.EstimatedTimeOfDeparture, this.DepartureAirport.TimeZoneOffset):HH:mm} (E)");
                }

                if (ActualTimeOfDeparture != null)
                {
                    stringBuilder.Append($" - {CalendarSettings.ToSettingsDateTime(this.ActualTimeOfDeparture, this.DepartureAirport.TimeZoneOffset):HH:mm} (A)");
                }

                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// Gets arrivals times formatted in format: HH:mm (S) - HH:mm (E) - HH:mm (A)
        /// </summary>
        public virtual string FormattedArrivalTimes
        {
            get
            {
                var stringBuilder = new StringBuilder();

                if (ScheduledTimeOfArrival != null)
                {
                    stringBuilder.Append($"{CalendarSettings.ToSettingsDateTime(this.ScheduledTimeOfArrival, this.ArrivalAirport.TimeZoneOffset):HH:mm} (S)");
                }

                if (EstimatedTimeOfArrival != null)
                {
                    stringBuilder.Append($" - {CalendarSettings.ToSettingsDateTime(this.EstimatedTimeOfArrival, this.ArrivalAirport.TimeZoneOffset):HH:mm} (E)");
                }

                if (ActualTimeOfArrival != null)
                {
                    stringBuilder.Append($" - {CalendarSettings.ToSettingsDateTime(this.ActualTimeOfArrival, this.ArrivalAirport.TimeZoneOffset):HH:mm} (A)");
                }

                return stringBuilder.ToString();
            }
        }

        private string GetFormattedLanguages()
        {
            if (Languages == null || !Languages.Any())
            {
                return string.Empty;
            }

            // For example codes ES and EN give "ES + EN", in list order.
            var languageCodes = Languages.Select(l => l.Code);

            return string.Join(" + ", languageCodes);
        }

        /// <summary>
        /// Formatted functions to show languages of the flight
        /// </summary>
        public string FormattedLanguages => GetFormattedLanguages();

        /// <summary>
        ///  Used to display Flight in user interface list
        /// </summary>
        public override string ToString()
        {
            // Missing airports leave their code blank, for example "1234 -MAD".
            return $"{FlightNumber} {DepartureAirport?.IataCode}-{ArrivalAirport?.IataCode}";
        }

        /// <summary>
        /// Get the userd friendl number of the Flight
        /// </summary>
        public string FlightNumberWithLegCode => $"{FlightNumber}{LegCode}";

        /// <summary>
        /// Gets the Formated BlockTime, format hh:mm or - if is null
        /// </summary>
        public string FormattedBlockTime => BlockTime == null ? "-" : $"{BlockTime:hh\\:mm}";

        /// <summary>
        /// Gets the Formated DepartureTimeLimit, format HH:mm or - if is null
        /// </summary>
        public string FormattedDepartureTimeLimit => DepartureTimeLimit == null
                                                         ? "-"
                                                         : $"{CalendarSettings.ToSettingsDateTime(DepartureTimeLimit, DepartureAirport.TimeZoneOffset):HH:mm}";

        /// <summary>
        /// Gets the Formated TurnAroundTime, format hh:mm or - if is null
        /// </summary>
        public string FormattedTurnAroundTime => TurnAroundTime == null
                                                         ? "-"
                                                         : $"{TurnAroundTime:hh\\:mm}";

        /// <summary>
        /// Gets the Formated DepartureStand, - if is null or empty
        /// </summary>
        public string FormattedDepartureStand => Parking.DepartureStand.IsNullOrEmpty() ? "-" : Parking.DepartureStand;

        /// <summary>
        /// Gets the Formated ArrivalStand, - if is null or empty
        /// </summary>
        public string FormattedArrivalStand => Parking.ArrivalStand.IsNullOrEmpty() ? "-" : Parking.ArrivalStand;

        /// <summary>
        /// Gets the total sum time of all arrival flight delays formatted with hh:mm
        /// </summary>
        public string FormattedArrivalFlightDelays
        {
	        get
	        {
		        // FlightDelays must be set, since Where throws on null. Kind must match "Arrival"
		        // exactly, including case.
		        var delays = FlightDelays.Where(d => d.Kind == ArrivalFlightDelayKind).Select(d => d.DelayTime).ToList();
		        if (delays.IsNullOrEmpty())
		        {
			        return "-";
		        }

				// Delays are summed before formatting, so 00:40 and 00:35 give 01:15. Past 24
				// hours the day part is dropped from the text.
				return delays.Aggregate((current, next) => current + next).ToString("hh\\:mm");
	        }
        }

        /// <summary>
		/// Gets the total sum time of all departure flight delays formatted with hh:mm
		/// </summary>
		public string FormattedDepartureFlightDelays
        {
	        get
	        {
		        // Same rules as the arrival sum, applied to "Departure" delays.
		        var delays = FlightDelays.Where(d => d.Kind == DepartureFlightDelayKind).Select(d => d.DelayTime).ToList();
		        if (delays.IsNullOrEmpty())
		        {
			        return "-";
		        }

				return delays.Aggregate((current, next) => current + next).ToString("hh\\:mm");
	        }
        }

        #endregion

    }
}
