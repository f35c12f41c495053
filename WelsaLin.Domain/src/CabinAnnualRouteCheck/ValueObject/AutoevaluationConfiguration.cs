/*
 * Pairs an optional grade answer id with the conditionals that lead to it.
 */
using System.Collections.Generic;

namespace WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject
{
    public class AutoevaluationConfiguration
    {
        public int? GradeAnswerId { get; set; }

        public IEnumerable<AutoevaluationConditional> AutoevaluationConditionals { get; set; }
    }
}
