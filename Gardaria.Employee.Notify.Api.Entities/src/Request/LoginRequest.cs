/*
 * XML body for IsValidUser. The user name and password are written as the userName and password
 * child elements.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Gardaria.Employee.Notify.Api.Entities.Request
{
    [ExcludeFromCodeCoverage]
    [XmlRoot(ElementName = "IsValidUser", Namespace = "http://tempuri.org/")]
    public class LoginRequest
    {
        [XmlElement(ElementName = "userName")]
        public string Username { get; set; }

        [XmlElement(ElementName = "password")]
        public string Password { get; set; }
    }
}
