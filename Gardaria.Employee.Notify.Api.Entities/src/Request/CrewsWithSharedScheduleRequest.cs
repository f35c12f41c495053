/*
 * XML body for GetJsonCrewsWithSharedSchedule that holds a single crew id, written as the crewId
 * element. An id that was never set is sent as 0.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [ExcludeFromCodeCoverage]
    [XmlRoot(ElementName = "GetJsonCrewsWithSharedSchedule", Namespace = "http://tempuri.org/")]
    public class CrewsWithSharedScheduleRequest
    {
        [XmlElement(ElementName = "crewId")]
        public int CrewId { get; set; }
    }
}
