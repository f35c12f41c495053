/*
 * Maps a settings document whose XML root element is VLGPeople, with a PlatformDto for android and
 * for iOS; a missing platform element leaves that property null.
 */
using System.Xml.Serialization;
namespace Gardaria.Employee.Api.Entities
{
    [XmlRoot(ElementName = "VLGPeople")]
    public class ResponseSettingsDto
    {
        [XmlElement(ElementName = "android")]
        public PlatformDto Android { get; set; }
        [XmlElement(ElementName = "iOS")]
        public PlatformDto IOS { get; set; }

        [XmlElement(ElementName = "supervisorOperationalCategory")]
        public string SupervisorOperationalCategory { get; set; }
    }

}
