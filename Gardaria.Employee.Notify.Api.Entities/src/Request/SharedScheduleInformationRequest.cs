/*
 * XML body for GetJsonScheduleInformationByCrewIdsBetweenDates. It holds a crew id plus begin and
 * end date strings written as beginDate and endDate. The dates are sent exactly as given, so
 * callers choose their format.
 */
using System.Xml.Serialization;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [XmlRoot(ElementName = "GetJsonScheduleInformationByCrewIdsBetweenDates", Namespace = "http://tempuri.org/")]
    public class SharedScheduleInformationRequest
    {
        [XmlArray("crewIds")]
        [XmlArrayItem(ElementName = "int", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public int CrewId { get; set; }

        [XmlElement(ElementName = "beginDate")]
        public string BeginDate { get; set; }

        [XmlElement(ElementName = "endDate")]
        public string EndDate { get; set; }
    }
}
