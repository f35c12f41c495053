/*
 * Holds per-platform settings for XmlSerializer, which maps each property to the camelCase element
 * named in its attribute; ResponseSettingsDto holds one for android and one for iOS.
 */
using System.Xml.Serialization;
namespace Gardaria.Employee.Api.Entities
{
    public class PlatformDto
    {
        [XmlElement(ElementName = "code")]
        public string Code { get; set; }

        /// <summary>
        /// Read as xsd:boolean, so the element text must be true, false, 1 or 0; an absent element
        /// leaves false.
        /// </summary>
        [XmlElement(ElementName = "force")]
        public bool Force { get; set; }

        [XmlElement(ElementName = "forceStaff")]
        public bool ForceStaff { get; set; }

        [XmlElement(ElementName = "forceCrew")]
        public bool ForceCrew { get; set; }

        [XmlElement(ElementName = "forceLogout")]
        public bool ForceLogout { get; set; }

        [XmlElement(ElementName = "url")]
        public string Url { get; set; }

        [XmlElement(ElementName = "checkSumOS")]
        public string CheckSumOS { get; set; }
    }
}
