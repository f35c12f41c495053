using System;

namespace Gardaria.Employee.Staff.Entities.DataModel
{
    /// <summary>
    /// Schedule and state data for a single flight leg.
    /// </summary>
    public class Flight
    {
        public int FlightNumber { get; set; }
        /// <summary>
        /// Fecha del vuelo
        /// </summary>
        public DateTime FlightDate { get; set; }
        /// <summary>
        /// Descripcion Aeropuerto Origen,  obtenido de (IATACode = DepartureLocation)
        /// </summary>
        public string DepartureLocation { get; set; }
        /// <summary>
        /// Descripcion Aeropuerto Destino, obtenido de (IATACode = ArrivalLocation)
        /// </summary>
        public string ArrivalLocation { get; set; }
        /// <summary>
        /// Destino Final de la Trayectoria Original ONLY
        /// </summary>
        public string IdFlight { get; set; }
        public string AircraftType { get; set; }
        /// <summary>
        /// Matricula del Avion
        /// </summary>
        public string RegistrationId { get; set; }
        /// <summary>
        /// Pasajeros esperados
        /// </summary>
        public int ExpectedPax { get; set; }
        /// <summary>
        /// Times without a suffix are formatted as Z (UTC). The LT variants are local time.
        /// </summary>
        public DateTime DepartureScheduledTime { get; set; }
        public DateTime DepartureScheduledTimeLT { get; set; }
        public DateTime ArrivalScheduledTime { get; set; }
        public DateTime ArrivalScheduledTimeLT { get; set; }
        /// <summary>
        /// Actual times are plain strings and are concatenated as they come.
        /// </summary>
        public string DepartureActualTime { get; set; }
        public string DepartureActualTimeLT{ get; set; }
        public string ArrivalActualTime { get; set; }
        public string ArrivalActualTimeLT { get; set; }
        public int NumSeats { get; set; }
        /// <summary>
        /// Indica si el número de marca el valor de "sin asignar".
        /// </summary>
        public bool IsNumSeatsNegative => NumSeats <= 0;
        /// <summary>
        /// For example, 08:15 UTC and 10:15 local give "08:15Z - 10:15 LT".
        /// </summary>
        public string STD => DepartureScheduledTime.ToString("HH:mm") + "Z - " + DepartureScheduledTimeLT.ToString("HH:mm") + " LT";
        public string STA => ArrivalScheduledTime.ToString("HH:mm") + "Z - " + ArrivalScheduledTimeLT.ToString("HH:mm") + " LT";
        /// <summary>
        /// If both parts are null, the result is " - ".
        /// </summary>
        public string ETDATD => DepartureActualTime + " - " + DepartureActualTimeLT;
        public string ETAATA => ArrivalActualTime + " - " + ArrivalActualTimeLT;
        /// <summary>
        /// Indica el numero de vuelo (codigo del equipo Yield LegCode)
        /// </summary>
        public string LegCode { get; set; }
        /// <summary>
        /// CarrierId Clasificador de Compañía.
        /// </summary>
        public int Carrier { get; set; }
    }
}
