/*
 * Sends the inherited flight detail fields under the root element GetTripDetailByFlight.
 */
using System.Xml.Serialization;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [XmlRoot(ElementName = "GetTripDetailByFlight", Namespace = "http://tempuri.org/")]
    public class FlightTripDetailRequest : FlightDetailInformationRequest
    {
    }
}
