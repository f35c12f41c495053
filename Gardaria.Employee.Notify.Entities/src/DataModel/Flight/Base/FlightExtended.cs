/*
 * Carries one flight's schedule, estimated and actual times, passenger figures, airports, carrier,
 * aircraft and languages for display and local SQLite storage. Each complex object is marked with
 * TextBlob and paired with a string property named in the attribute; SQLiteNetExtensions keeps the
 * serialized form in that string column and rebuilds the object from it on read. The two ICommand
 * properties are excluded from the table mapping. GetFormattedLanguages is the only behaviour and
 * turns the language list into one display string.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using SQLite;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Notify.Entities.DataModel.Airport.v2;
using Gardaria.Employee.Notify.Entities.DataModel.Flight.Base.Aircraft;

namespace Gardaria.Employee.Notify.Entities.DataModel.Flight.Base {
    public class FlightExtended : BaseFlight, IFlightExtended {
        public string Arrival { get; set; }

        /// <summary>
        /// The blob property name in the attribute must match the string property below exactly;
        /// renaming either breaks the round trip and the aircraft is lost on reload.
        /// </summary>
        [TextBlob ( "AircraftBlobbed" )]
        public Aircraft.Aircraft Aircraft { get; set; }

        public string AircraftBlobbed { get; set; }

        public DateTime? ScheduledTimeOfDeparture { get; set; }

        public DateTime? ScheduledTimeOfArrival { get; set; }

        public DateTime? EstimatedTimeOfDeparture { get; set; }

        public DateTime? EstimatedTimeOfArrival { get; set; }

        public DateTime? ActualTimeOfDeparture { get; set; }

        public DateTime? ActualTimeOfArrival { get; set; }

        [TextBlob ( "PaxsBlobbed" )]
        public Paxs Paxs { get; set; }

        public string PaxsBlobbed { get; set; }

        public bool IsDepartureSchengen { get; set; }

        public bool IsArrivalSchengen { get; set; }

        public bool LandingCards { get; set; }

        [TextBlob ( "LanguagesBlobbed" )]
        public List<Language> Languages { get; set; }

        public string LanguagesBlobbed { get; set; }

        public TimeSpan TurnarroundTime { get; set; }

        public string Comments { get; set; }

        public string ServiceType { get; set; }

        /// <summary>
        /// Commands cannot be stored in a column, so Ignore keeps them out of the table mapping;
        /// they must be reassigned after every load.
        /// </summary>
        [Ignore]
        public ICommand ShowSphDialog { get; set; }

        [Ignore]
        public ICommand ShowTypeTimeDialog { get; set; }

        public string STD { get; set; }

        public string STA { get; set; }

        public string ETDATD { get; set; }
        public string ETAATA { get; set; }

        public string ArrivalStand { get; set; }

        [TextBlob ( "ArrivalAirportBlobbed" )]
        public Airport.v2.Airport ArrivalAirport { get; set; }

        public string ArrivalAirportBlobbed { get; set; }

        [TextBlob ( "DepartureAirportBlobbed" )]
        public Airport.v2.Airport DepartureAirport { get; set; }

        public string DepartureAirportBlobbed { get; set; }

        [TextBlob ( "CarrierBlobbed" )]
        public Carrier Carrier { get; set; }

        public string CarrierBlobbed { get; set; }

        public bool IsDepartureInternational { get; set; }

        public bool IsArrivalInternational { get; set; }

        /// <summary>
        /// Joins the language codes in list order with " + " between them, for example codes EN and
        /// FR give "EN + FR". A null or empty list gives an empty string.
        /// </summary>
        public string GetFormattedLanguages () {
            var language = string.Empty;

            if ( this.Languages == null ) {
                return language;
            }

            for ( int i = 0; i < this.Languages.Count; i++ ) {
                language += this.Languages [ i ].Code;

                // The separator is added only after items that are not last, so the result has no
                // trailing " + ".
                if ( i < this.Languages.Count - 1 ) {
                    language += " + ";
                }
            }

            return language;
        }
    }
}
