/*
 * Empty XML root for a GetJsonBases call, serialized with no child elements.
 */
using System.Xml.Serialization;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [XmlRoot(ElementName = "GetJsonBases", Namespace = "http://tempuri.org/")]
    public class BasesRequest
    {
    }
}
