/*
 * Fixed answer ids and answer titles for simulator reports. The ids are integers, while the last
 * three titles are short strings, so an answer can be matched either by its numeric id or by its
 * title text.
 */
namespace Gardaria.Employee.Notify.Resources.Constant.Reports.Sim
{
    public class AnswersConstants
    {
        public const int OpcAnswerId = 8;
        public const int RtAnswerId = 9;
        public const int LpcAnswerId = 10;
        public const int NaRepeatedManeuverAnswerId = 19;
        public const int PassAnswerId = 42;
        public const int YesAnswerId = 44;
        public const int NoAnswerId = 45;
        public const int RtAddAnswerId = 48;
        public const int TrueAnswer = 49;
        public const int FalseAnswer = 50;
        public const int CheckedAnswerId = 51;
        public const int RepeatedRequiredAnswerId = 52;

        public const string PoorAnswerTitle = "P";
        public const string StandardMinnusAnswerTitle = "S-";
        public const string GoodAnswerTitle = "G";

    }
}
