/*
 * Holds report settings as strings; the first four bind to the lowercase element names given in
 * their attributes.
 */
using System.Xml.Serialization;
namespace Gardaria.Employee.Api.Entities
{
    public class SettingsDto
    {
        [XmlElement(ElementName = "flightReport")]
        public string FlightReport { get; set; }

        [XmlElement(ElementName = "instructorsReport")]
        public string InstructorsReport { get; set; }

        [XmlElement(ElementName = "lifusReportCP")]
        public string LifusReportCP { get; set; }

        [XmlElement(ElementName = "lifusReportFO")]
        public string LifusReportFO { get; set; }
        /// <summary>
        /// These five have no XmlElement attribute, so XmlSerializer uses each property name
        /// verbatim and case-sensitively, as in an ASR or VibrationReport element.
        /// </summary>
        public string ASR { get; set; }
        public string CSR { get; set; }
        public string QCR { get; set; }
        public string ARCK { get; set; }
        public string VibrationReport { get; set; }
    }
}
