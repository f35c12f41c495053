/*
 * Empty XML root for a GetCrewList call, serialized with no child elements.
 */
using System.Xml.Serialization;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [XmlRoot(ElementName = "GetCrewList", Namespace = "http://tempuri.org/")]
    public class CrewListRequest
    {
    }
}
