/*
 * Line-check report from a supervisor about a supervised pilot. It holds the operation date, both
 * sides' identity and licence details, their signatures, the outcome fields, observations, the
 * flown sectors and the per-question answers. Dates are plain strings, so the caller sets their
 * format.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.Line_Check_Request
{
    [ExcludeFromCodeCoverage]
    public class LineCheckReportRequest
    {
        public string OperationDate { get; set; }
        public bool CaptainOrFirstOfficer { get; set; }
        public string SupervisedName { get; set; }
        public int SupervisedCrewId { get; set; }
        public string SupervisedBase { get; set; }
        public string SupervisedLicenseNumber { get; set; }
        public string SupervisedLicenseValidTo { get; set; }
        public string SupervisedSignature { get; set; }
        public string SupervisorName { get; set; }
        public int SupervisorCrewId { get; set; }
        public string SupervisorSignature { get; set; }
        public bool Satisfactory { get; set; }
        /// <summary>
        /// SatisfactionQualification, PilotAgree and TotalOutcome are nullable, so an unset value
        /// stays null and can be told apart from 0 or false.
        /// </summary>
        public int? SatisfactionQualification { get; set; }
        public bool? PilotAgree { get; set; }
        public int? TotalOutcome { get; set; }
        public bool IsEBT { get; set; }
        public string Observations { get; set; }

        public List<SectorInfoRequest> SectorInfo { get; set; }
        public List<AnswerRequest> Answers { get; set; }
    }
}
