/*
 * Sends the inherited CrewIds array under the root element GetJsonCrewPhotosInformation instead.
 */
using System.Xml.Serialization;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [XmlRoot(ElementName = "GetJsonCrewPhotosInformation", Namespace = "http://tempuri.org/")]
    public class CrewPhotosRequest : CrewDetailRequest
    {
    }
}
