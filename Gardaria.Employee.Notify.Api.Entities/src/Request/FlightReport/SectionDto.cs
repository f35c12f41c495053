/*
 * Report section with text, code, order and an optional sector, holding question groups and nested
 * sections of the same type, so sections form a tree.
 */
using System.Collections.Generic;
using WelsaLin.Domain.FlightReport;

namespace Gardaria.Employee.Notify.Api.Entities.Request.FlightReport
{
    public class SectionDto
    {
        public string Text { get; set; }
        public string Code { get; set; }
        public int Order { get; set; }
        public KnownFlightReportSector? Sector { get; set; }
        public List<FlightReportFacilityQuestionQuestionSectionGroupRequest> QuestionSectionGroups { get; set; }
        /// <summary>
        /// Leaf sections need an empty list here, not null, because the mapper recurses into it
        /// with Select.
        /// </summary>
        public List<SectionDto> SubSections { get; set; }

    }
}
