/*
 * XML body for GetJsonCrewExtendedInformation. CrewIds is written as a crewIds element holding one
 * int element per id, and the items use their own namespace.
 */
using System.Xml.Serialization;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [XmlRoot(ElementName = "GetJsonCrewExtendedInformation", Namespace = "http://tempuri.org/")]
    public class CrewDetailRequest
    {
        [XmlArray("crewIds")]
        [XmlArrayItem(ElementName = "int", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        public int[] CrewIds { get; set; }
    }
}
