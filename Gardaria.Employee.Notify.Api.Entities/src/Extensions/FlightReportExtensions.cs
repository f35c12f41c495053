/*
 * Converts the flight report question tree from request DTOs into WelsaLin domain value objects.
 * The public ToEntity overloads are the entry points, and the private helpers walk down the tree.
 * Sections lead to question groups and then to questions, which carry possible answers, free
 * sub-questions and an optional default answer. Sections also nest sub-sections, and categories
 * lead to delays and then to sub-delays. Every child collection is copied with Select and ToList,
 * so a null list anywhere in the DTO throws instead of becoming an empty list.
 */
using System.Linq;
using Gardaria.Employee.Notify.Api.Entities.Request.FlightReport;
using Gardaria.Employee.Notify.Api.Entities.Response;
using WelsaLin.Domain.FlightReport.ValueObject;
using WelsaLin.Domain.FlightReport.ValueObject.Questions;

namespace Gardaria.Employee.Notify.Api.Entities.Extensions
{
    public static class FlightReportExtensions
    {
        /// <summary>
        /// DepartureSection and ArrivalSection must be non-null, because SectionsToEntity reads
        /// their fields directly; Categories keeps the DTO order.
        /// </summary>
        public static FlightReportQuestions ToEntity(this FlightReportQuestionsDto question)
        {
            return new FlightReportQuestions
            {
                DepartureSection = SectionsToEntity(question.DepartureSection),
                ArrivalSection = SectionsToEntity(question.ArrivalSection),
                Categories = question.Categories.Select(CategoriesToEntity).ToList(),
            };
        }

        /// <summary>
        /// Copies only TimeLimitToSend into a new FlightReportConfiguration.
        /// </summary>
        public static FlightReportConfiguration ToEntity(this FlightReportConfigurationDto configuration)
        {
            return new FlightReportConfiguration
            {
                TimeLimitToSend = configuration.TimeLimitToSend,
            };
        }

        /// <summary>
        /// Top of the category, delay and sub-delay chain; each level maps its child list with the
        /// next helper down.
        /// </summary>
        private static Category CategoriesToEntity(CategoryDto dto)
        {
            return new Category
            {
                Id = dto.Id,
                Code = dto.Code,
                Description = dto.Description,
                Delays = dto.Delays.Select(DelaysToEntity).ToList(),
            };
        }

        private static Delay DelaysToEntity(DelayDto dto)
        {
            return new Delay
            {
                Id = dto.Id,
                Code = dto.Code,
                Description = dto.Description,
                DelayCategoryId = dto.DelayCategoryId,
                SubDelays = dto.SubDelays.Select(SubDelaysToEntity).ToList(),
            };
        }

        private static SubDelay SubDelaysToEntity(SubDelayDto dto)
        {
            return new SubDelay
            {
                DelayId = dto.DelayId,
                Code = dto.Code,
                CodeId = dto.CodeId,
                Description = dto.Description,
            };
        }

        /// <summary>
        /// Recursive: every entry in SubSections goes back through this method, so nesting depth
        /// follows the DTO and an empty list ends the descent; the DTO's Text becomes Title.
        /// </summary>
        private static FlightReportFacilitySection SectionsToEntity(SectionDto dto)
        {
            return new FlightReportFacilitySection
            {
                Order = dto.Order,
                Title = dto.Text,
                Sector = dto.Sector,
                Code = dto.Code,
                Questions = dto.QuestionSectionGroups.Select(ss => QuestionsToEntity(ss.Question, ss.DefaultAnswer)).ToList(),
                SubSections = dto.SubSections.Select(SectionsToEntity).ToList(),
            };
        }

        private static FlightReportFacilityQuestion QuestionsToEntity(FacilityQuestionRequest request, FacilityAnswerRequest defaultAnswerRequest)
        {
            return new FlightReportFacilityQuestion
            {
                QuestionId = request.Id,
                Code = request.Code,
                Order = request.Order,
                Title = request.Title,
                SubQuestions = request.SubQuestions.Select(SubQuestionsToEntity).ToList(),
                PossibleAnswers = request.PossibleAnswers.Select(AnswersToEntity).ToList(),
                DefaultAnswer = defaultAnswerRequest != null ? AnswersToEntity(defaultAnswerRequest) : null,
            };
        }

        private static FlightReportFacilityAnswer AnswersToEntity(FacilityAnswerRequest request)
        {
            return new FlightReportFacilityAnswer
            {
                Id = request.Id,
                Code = request.Code,
                Order = request.Order,
                Title = request.Title,
                QuestionId = request.QuestionId,
            };
        }

        private static FlightReportFacilityFreeQuestion SubQuestionsToEntity(FacilityFreeQuestionRequest request)
        {
            var freeQuestion = new FlightReportFacilityFreeQuestion
            {
                Id = request.Id,
                Order = request.Order,
                QuestionId = request.QuestionId,
                Title = request.Title,
                IsVisible = request.IsVisible,
            };

            // DefaultValue arrives as text: null leaves the entity's default untouched, "15"
            // becomes 15, and an empty or non-numeric string makes int.Parse throw
            // FormatException.
            if (request.DefaultValue != null)
                freeQuestion.DefaultValue = int.Parse(request.DefaultValue);

            return freeQuestion;
        }
    }
}
