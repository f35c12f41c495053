/*
 * Carries one autoevaluation conditional from a response and copies it into the domain
 * AutoevaluationConditional value object. The single-item ToEntity does a field-for-field copy.
 * The sequence overload applies it lazily through Select, so nothing is mapped until the result is
 * enumerated, and each enumeration builds new objects.
 */
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;

namespace Gardaria.Employee.Notify.Api.Entities.Response.CabinAnualRouteCheck
{
    public class AutoevaluationConditionalResponse
    {
        public int SectionId { get; set; }
        public int? QuestionId { get; set; }
        public int? MinimumGradeId { get; set; }
        public int? Quantity { get; set; }
        public int PriorityOrder { get; set; }
    }

    public static class AutoevaluationConditionalResponseExtensions
    {
        public static AutoevaluationConditional ToEntity(this AutoevaluationConditionalResponse context)
        {
            return new AutoevaluationConditional
            {
                MinimumGradeAnserId = context.MinimumGradeId,
                PriorityOrder = context.PriorityOrder,
                Quantity = context.Quantity,
                QuestionId = context.QuestionId,
                SectionId = context.SectionId
            };
        }

        public static IEnumerable<AutoevaluationConditional> ToEntity(this IEnumerable<AutoevaluationConditionalResponse> context) => context.Select(ToEntity);
    }
}
