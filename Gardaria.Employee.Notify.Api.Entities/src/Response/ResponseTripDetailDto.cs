using System.Collections.Generic;

namespace Gardaria.Employee.Notify.Api.Entities.Response
{
    /// <summary>
    /// Trip of a flight: the flights of the rotation it belongs to.
    /// </summary>
    public class ResponseTripDetailDto
    {
        public List<ResponseRotationFlight> RotationFlights { get; set; }
    }
}
