/*
 * Maps an autoevaluation configuration response, which is a grade id plus its conditionals, into
 * the domain AutoevaluationConfiguration. The conditionals go through the sequence ToEntity of
 * AutoevaluationConditionalResponseExtensions, so both levels stay lazy until they are enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;

namespace Gardaria.Employee.Notify.Api.Entities.Response.CabinAnualRouteCheck
{
    public class AutoevaluationConfigurationResponse
    {
        public int? GradeId { get; set; }
        public IEnumerable<AutoevaluationConditionalResponse> AutoevaluationConditionals { get; set; }
    }

    public static class AutoevaluationConfigurationResponseExtensions
    {
        public static AutoevaluationConfiguration ToEntity(this AutoevaluationConfigurationResponse context)
        {
            return new AutoevaluationConfiguration
            {
                GradeAnswerId = context.GradeId,
                AutoevaluationConditionals = context.AutoevaluationConditionals.ToEntity()
            };
        }

        /// <summary>
        /// This is lazy like the conditional overload. QuestionResponse calls it only after a null
        /// check.
        /// </summary>
        public static IEnumerable<AutoevaluationConfiguration> ToEntity(this IEnumerable<AutoevaluationConfigurationResponse> context) => context.Select(ToEntity);
    }
}
