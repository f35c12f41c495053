/*
 * Describes a question as a node in a recursive tree: each question can hold sub-questions,
 * possible answers and autoevaluation configurations. ToEntity copies the scalar fields and maps
 * each child collection with its own extension. It recurses through SubQuestions via the sequence
 * overload, and it replaces any null collection with an empty sequence so the domain Question
 * never holds null children.
 */
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;

namespace Gardaria.Employee.Notify.Api.Entities.Response.CabinAnualRouteCheck
{
    public class QuestionResponse
    {
        public int Id { get; set; }
        public int? SectionId { get; set; }
        public string Code { get; set; }
        public string Title { get; set; }
        public byte DisplayOrder { get; set; }
        public int? Divisor { get; set; }
        public int? Weighting { get; set; }
        public IEnumerable<QuestionResponse> SubQuestions { get; set; }
        public IEnumerable<PossibleAnswerResponse> PossibleAnswers { get; set; }
        public IEnumerable<AutoevaluationConfigurationResponse> AutoevaluationConfigurations { get; set; }
    }

    public static class QuestionResponseExtensions
    {
        public static Question ToEntity(this QuestionResponse context)
        {
            return new Question
            {
                Id = context.Id,
                SectionId = context.SectionId,
                Code = context.Code,
                Title = context.Title,
                DisplayOrder = context.DisplayOrder,
                Divisor = context.Divisor,
                Weighting = context.Weighting,
                SubQuestions = context.SubQuestions?.ToEntity() ?? Enumerable.Empty<Question>(),
                PossibleAnswers = context.PossibleAnswers?.ToEntity() ?? Enumerable.Empty<PossibleAnswer>(),
                AutoevaluationConfigurations = context.AutoevaluationConfigurations?.ToEntity() ?? Enumerable.Empty<AutoevaluationConfiguration>()
            };
        }

        public static IEnumerable<Question> ToEntity(this IEnumerable<QuestionResponse> context) => context.Select(ToEntity).ToList();
    }
}
