/*
 * A report row kept in SQLite through BaseEntity, with its scalar fields as plain columns. The two
 * sections and the global evaluation are stored as serialized text in their companion Blobbed
 * strings. The Is…Valid flags and IsReportFinished are stored alongside the report's data and are
 * not computed from it.
 */
using System;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Entities.DataModel.Base;

namespace WelsaLin.Domain.LineCheck.ValueObject
{
    /// <summary>
    /// A stored line-check report draft (newer layout, with competences and events sections).
    /// Enums are kept by name, signatures as JSON point lists plus their Base64 images.
    /// </summary>
    public class NewLineCheckReport : BaseEntity
    {
        public string ReportRole { get; set; }

        public string CurrentSection { get; set; }

        public DateTime? ReportDate { get; set; }

        public string PilotName { get; set; }

        public string PilotLicense { get; set; }

        public DateTime? PilotLicenseExpiry { get; set; }

        public double? PilotCrewId { get; set; }

        public string Base { get; set; }

        public string SupervisorName { get; set; }

        public double? SupervisorCrewId { get; set; }

        public string FirstSector { get; set; }

        public string FirstSectorAircraft { get; set; }

        public double? FirstSectorFlightNumber { get; set; }

        public string FirstSectorFrom { get; set; }

        public string FirstSectorTo { get; set; }

        public TimeSpan? FirstSectorBlockTime { get; set; }

        public string SecondSectorAircraft { get; set; }

        public double? SecondSectorFlightNumber { get; set; }

        public string SecondSectorFrom { get; set; }

        public string SecondSectorTo { get; set; }

        public TimeSpan? SecondSectorBlockTime { get; set; }

        /// <summary>
        /// With SQLite-Net Extensions, a TextBlob property is not a column itself: it is serialized
        /// into the named string when the row is written with the WithChildren methods, and filled
        /// back by GetWithChildren. A plain Get leaves it null.
        /// </summary>
        [TextBlob(nameof(CompetencesResultSectionBlobbed))]
        public LineCheckSection CompetencesResultSection { get; set; }

        /// <summary>
        /// Holds the serialized section. nameof in the attribute keeps the two names in step if one
        /// is renamed.
        /// </summary>
        public string CompetencesResultSectionBlobbed { get; set; }

        [TextBlob(nameof(EventsSectionBlobbed))]
        public LineCheckSection EventsSection { get; set; }

        public string EventsSectionBlobbed { get; set; }

        /// <summary>
        /// Same blob scheme as the sections, but it holds a single question rather than a section.
        /// </summary>
        [TextBlob(nameof(GlobalEvaluationBlobbed))]
        public LineCheckQuestion GlobalEvaluation { get; set; }

        public string GlobalEvaluationBlobbed { get; set; }

        public string Valoration { get; set; }

        public string SignatureSupervisor { get; set; }

        public string SignatureSupervised { get; set; }

        public string SignatureSupervisorBase64 { get; set; }

        public string SignatureSupervisedBase64 { get; set; }

        public string RemarksAndRecommendations { get; set; }

        public bool IsGeneralSectionValid { get; set; }

        public bool IsFirstSectionValid { get; set; }

        public bool IsSecondSectionValid { get; set; }

        public bool IsCompetencesResultSectionValid { get; set; }

        public bool IsHotTopicsSectionValid { get; set; }

        public bool IsRemarksSectionValid { get; set; }

        public bool IsDoubleReport { get; set; }

        public bool IsReportFinished { get; set; }
    }
}
