using System;
using Newtonsoft.Json;
using WelsaLin.Domain.Calendar.ValueObject.Settings;

namespace WelsaLin.Domain.Flights.ValueObject
{
    /// <summary>
    /// Traffic control slot times (UTC) of a departure, the start-up request (REA) flag and the
    /// departure airport's offset, used to show the times in the chosen calendar time zone.
    /// </summary>
    public class FlightTrafficControlTime
    {
        public DateTime? Ctot { get; set; }

        public DateTime? Tsat { get; set; }

        public DateTime? Tobt { get; set; }

        public bool Rea { get; set; }

        public TimeSpan AirportOffSet { get; set; }

        [JsonIgnore]
        public DateTime? CtotBySettings => Ctot.ToSettingsDateTime(AirportOffSet);

        [JsonIgnore]
        public DateTime? TsatBySettings => Tsat.ToSettingsDateTime(AirportOffSet);

        [JsonIgnore]
        public DateTime? TobtBySettings => Tobt.ToSettingsDateTime(AirportOffSet);
    }
}
