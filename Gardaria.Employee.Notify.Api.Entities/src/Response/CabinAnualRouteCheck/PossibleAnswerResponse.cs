/*
 * Holds one selectable answer of a question and copies its five fields into the domain
 * PossibleAnswer.
 */
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;

namespace Gardaria.Employee.Notify.Api.Entities.Response.CabinAnualRouteCheck
{
    public class PossibleAnswerResponse
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Title { get; set; }
        public string Color { get; set; }
        public double? MinimumGrade { get; set; }
    }

    public static class PossibleAnswerExtensions
    {
        public static PossibleAnswer ToEntity(this PossibleAnswerResponse context)
        {
            return new PossibleAnswer
            {
                Id = context.Id,
                Code = context.Code,
                Title = context.Title,
                Color = context.Color,
                MinimumGrade = context.MinimumGrade,
            };
        }

        /// <summary>
        /// Unlike the conditional and configuration overloads, ToList runs the mapping at once. The
        /// result is a list built a single time, and later enumerations return the same objects.
        /// </summary>
        public static IEnumerable<PossibleAnswer> ToEntity(this IEnumerable<PossibleAnswerResponse> context) => context.Select(ToEntity).ToList();
    }
}
