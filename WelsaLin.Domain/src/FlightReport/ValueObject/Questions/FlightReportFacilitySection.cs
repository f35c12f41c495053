using System.Collections.Generic;
using System.Linq;

namespace WelsaLin.Domain.FlightReport.ValueObject.Questions
{
    /// <summary>
    /// A report form section that can hold nested sub sections and questions.
    /// </summary>
    public class FlightReportFacilitySection
    {

        /// <summary>
        /// Name of the form section
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Code of the form section
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Order in which the form appears
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Null when the section is not linked to a known sector.
        /// </summary>
        public KnownFlightReportSector? Sector { get; set; }

        /// <summary>
        /// List of sub sections
        /// </summary>
        public List<FlightReportFacilitySection> SubSections { get; set; }

        /// <summary>
        /// List of the questions contained by the section
        /// </summary>
        public List<FlightReportFacilityQuestion> Questions { get; set; }

        /// <summary>
        /// Returns an empty section
        /// </summary>
        public static FlightReportFacilitySection Empty
        {
            get
            {
                // Lists are created, not left null, so that IsEmpty can call Any on them.
                return new FlightReportFacilitySection
                {
                    Questions = Enumerable.Empty<FlightReportFacilityQuestion>().ToList(),
                    SubSections = Enumerable.Empty<FlightReportFacilitySection>().ToList()
                };
            }
        }

        /// <summary>
        /// Returns true if the section is empty
        /// </summary>
        public bool IsEmpty => !SubSections.Any() && !Questions.Any();
    }
}
