/*
 * Simulator report that links supervisor and supervised crew ids. It holds the licence number,
 * licence photos as strings, email, rank, both signatures, comments, deficiency text, creation
 * time, the chosen answers, and the module, year and session numbers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Request.SIMAnswersRequest
{
    [ExcludeFromCodeCoverage]
    public class SimReportRequest
    {
        public long Id { get; set; }
        /// <summary>
        /// ReportDate is a string while CreatedOn is a DateTime, so the two are filled and
        /// formatted separately.
        /// </summary>
        public string ReportDate { get; set; }
        public int SupervisorCrewId { get; set; }
        public int SupervisedCrewId { get; set; }
        public string SupervisedLicenseNumber { get; set; }
        public List<string> LicensePhotos { get; set; }
        public string SupervisedEmail { get; set; }
        public string SupervisedRank { get; set; }
        public string SupervisorSignature { get; set; }
        public string SupervisedSignature { get; set; }
        public string Comments { get; set; }
        public string DeficiencyText { get; set; }
        public DateTime CreatedOn { get; set; }
        public List<SimReportAnswerRequest> Answers { get; set; }
        public short Module { get; set; }
        public short Year { get; set; }
        public short Session { get; set; }
        public string Others { get; set; }
    }
}
