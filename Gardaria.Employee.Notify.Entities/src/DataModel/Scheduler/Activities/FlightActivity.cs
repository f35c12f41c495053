/*
 * Obsolete flight entry of the old calendar, holding a positional flag plus lists of flight
 * details and crew details, each kept as text in its paired blob property.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Notify.Entities.DataModel.Flight.Base;
using Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Base;
using Gardaria.Employee.Notify.Entities.JsonConverters.Schedule;

namespace Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Activities
{
    [Obsolete]
    public class FlightActivity : Activity
    {
        #region [ Properties ]
        
        /// <summary>
        /// Indica si es un vuelo de posición
        /// </summary>
        public bool IsPositional { get; set; }

        /// <summary>
        /// Newtonsoft reads and writes this list through FlightJsonConverter, while SQLite storage
        /// uses the FlightDetailsBlobbed text.
        /// </summary>
        [JsonConverter( typeof( FlightJsonConverter ) )]
        [TextBlob( nameof( FlightDetailsBlobbed ) )]
        public IEnumerable<FlightExtended> FlightDetails { get; set; }

        public string FlightDetailsBlobbed { get; set; }
        
        /// <summary>
        /// Crew entries are stored as text in FlightCrewDetailsBlobbed.
        /// </summary>
        [TextBlob(nameof(FlightCrewDetailsBlobbed))]
        public IEnumerable<FlightCrewDetail> CrewDetails { get; set; }
        public string FlightCrewDetailsBlobbed { get; set; }

        #endregion
    }
}
