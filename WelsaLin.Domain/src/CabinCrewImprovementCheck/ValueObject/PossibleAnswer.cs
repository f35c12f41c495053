/*
 * A selectable answer whose display color is worked out from its Code rather than stored. Color
 * compares Code against the five code constants, using the exact, case-sensitive string, and
 * returns the matching color constant. Any other code, including null or a different letter case,
 * gets "#FFFFFF". ColorStandard and ColorStandardPlus hold the same string, so "STANDARD" and
 * "STANDARD_PLUS" look alike. Clone makes a memberwise copy, which is independent because every
 * stored field is a value type or a string. The copy's Color follows its own Code.
 */
namespace WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject
{
    public class PossibleAnswer : System.ICloneable
    {
        public const string PoorCode = "POOR";
        public const string StandardMinus = "STANDARD_MINUS";
        public const string Standard = "STANDARD";
        public const string StandardPlus = "STANDARD_PLUS";
        public const string GoodCode = "GOOD";

        public const string ColorPoorCode = "#d2460c";
        public const string ColorStandardMinus = "#f6a143";
        public const string ColorStandard = "#999900";
        public const string ColorStandardPlus = "#999900";
        public const string ColorGreatCode = "#c8c804";

        object System.ICloneable.Clone()
        {
            return Clone();
        }

        public virtual PossibleAnswer Clone()
        {
            return (PossibleAnswer)MemberwiseClone();
        }

        public int Id { get; set; }

        public string Code { get; set; }

        public string Text { get; set; }

        public double? MinimumScore { get; set; }

        public string Color
        {
            get
            {
                switch (Code)
                {
                    case PoorCode:
                        return ColorPoorCode;

                    case StandardMinus:
                        return ColorStandardMinus;

                    case Standard:
                        return ColorStandard;

                    case StandardPlus:
                        return ColorStandardPlus;

                    case GoodCode:
                        return ColorGreatCode;

                    // Example: Code "good" does not match GoodCode ("GOOD"), so it falls through
                    // to this default.
                    default:
                        return "#FFFFFF";
                }
            }
        }
    }
}
