/*
 * Fixed integer ids for questions in simulator reports, kept alongside the section and answer ids
 * in the same namespace. The ids are not contiguous, so none can be worked out from another by an
 * offset; each one has to be looked up here by name.
 */
namespace Gardaria.Employee.Notify.Resources.Constant.Reports.Sim
{
    public class QuestionsConstants
    {
        public const int SimulatorQuestionId = 3;
        public const int LicenseQuestionId = 5;
        public const int RankQuestionId = 6;
        public const int SessionTypeQuestionId = 7;

        public const int SessionResultQuestionId = 17;


        public const int BothSeatsCompletedQuestionId = 42;
        public const int Appendix9TelematicQuestionId = 89;
        public const int MissingElectronicDniQuestionId = 90;
 
        public const int ErrorAesaQuestionId = 93;

        public const int PasswordDniQuestionId = 94;
        public const int TreOrTraineeNoSpanishQuestionId = 97;

        public const int OpcFormNormalAndAbnormalQuestionId = 120;
        public const int OpcFormAbnormalAndEmergencyQuestionId = 136;


  
        public const int DeficiencyQuestionId = 146;


        public const int Cm2SeatQuestionId = 148;
        
    }
}
