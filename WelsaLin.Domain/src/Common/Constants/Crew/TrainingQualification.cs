/*
 * Holds two training qualification codes, LSC and LSJ, as string constants.
 */
namespace WelsaLin.Domain.Common.Constants.Crew
{
    public static class TrainingQualification
    {
        public const string LSC_LineSupervisorSenior_Code = "LSC";
        public const string LSJ_LineSupervisorJunior_Code = "LSJ";
    }
}
