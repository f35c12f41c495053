/*
 * Shared string codes for simulator reports, covering section titles, session types, field and
 * question codes, answer values and training qualifications.
 */
namespace Gardaria.Employee.Notify.MVVM.Models.SimulatorModels
{
    public static class SimulatorReportCodes
    {
        /// <summary>
        /// Section codes are upper-case titles with spaces, unlike the camel-case field codes
        /// further down.
        /// </summary>
        public const string GeneralSectionCode = "GENERAL INFORMATION";
        public const string CompetencesSectionCode = "COMPETENCES RESULT";
        public const string NoticesSectionCode = "NOTICES";
        public const string TrainingDescriptionSectionCode = "TRAINING DESCRIPTION";
        public const string RemarksAndRecomendationsSectionCode = "REMARKS AND RECOMMENDATIONS";
        /// <summary>
        /// SBT is the generic session type, and each of the four-letter values adds one letter to
        /// it.
        /// </summary>
        public const string GenericSbtSessionType = "SBT";
        public const string SbtlSessionType = "SBTL";
        public const string SbtoSessionType = "SBTO";
        public const string SbtrSessionType = "SBTR";
        public const string SbtaSessionType = "SBTA";
        public const string EvalSessionType = "EVAL";
        /// <summary>
        /// These are const, so their values are copied into every assembly that uses them, and
        /// changing one requires rebuilding those assemblies.
        /// </summary>
        public const string SupervisedEmailCode = "SupervisedEmail";
        public const string SessionDateCode = "SessionDate";
        public const string SupervisedNameCode = "SupervisedName";
        public const string SimulatorPlaceCode = "SimulatorPlace";
        public const string SupervisedLicenseNumberCode = "SupervisedLicenseNumber";
        public const string SupervisedRankCode = "SupervisedRank";
        public const string SessionTypeCode = "SessionType";
        public const string CM2SeatCode = "CM2Seat";
        public const string BothSeatsCode = "BothSeatsCompleted";
        public const string SupervisorSignatureCode = "SupervisorSignature";
        public const string SupervisedSignatureCode = "SupervisedSignature";
        public const string CommentsCode = "Comments";
        public const string DeficiencyCode = "Deficiency";
        public const string DeficiencyTextCode = "DeficiencyText";
        /// <summary>
        /// These two codes use upper snake case, unlike the neighbouring field codes.
        /// </summary>
        public const string PilotPresenceCode = "PILOT_PRESENCE_CONFORMITY";
        public const string DocumentVeracityCode = "DOCUMENT_VERACITY_CONFORMITY";
        public const string SessionResultQuestionCode = "SessionResult";
        /// <summary>
        /// Answer values mix styles: the grading answers are camel case, while YES and NO are upper
        /// case.
        /// </summary>
        public const string PoorAnswerCode = "Poor";
        public const string StandardMinusAnswerCode = "StandardMinus";
        public const string NotApplyAnswer = "NotApply";
        public const string GoodAnswerCode = "Good";
        public const string YesAnswerCode = "YES";
        public const string NoAnswerCode = "NO";
        public const string LSCTrainingQualification = "LSC";
        public const string LSJTrainingQualification = "LSJ";

    }
}
