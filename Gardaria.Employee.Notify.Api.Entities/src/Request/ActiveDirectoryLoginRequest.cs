/*
 * XML body for a ValidateCredentials call that carries only a user name, written as the userNameVy
 * element.
 */
using System.Xml.Serialization;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [XmlRoot(ElementName = "ValidateCredentials", Namespace = "http://tempuri.org/")]
    public class ActiveDirectoryLoginRequest
    {
        [XmlElement(ElementName = "userNameVy")]
        public string Username { get; set; }
    }
}
