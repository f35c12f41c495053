/*
 * Builds the flight report question catalogue from its request DTO. That catalogue holds the
 * departure and arrival sections with their nested sub-sections and questions, plus the delay
 * categories with their delays and sub-delays. Every mapper is a static field copy.
 * SectionsToEntity calls itself for each sub-section, so the section tree keeps its full depth.
 * Nested collections are passed straight to Select, so each DTO list must be non-null.
 */
using System;
using System.Linq;
using Gardaria.Employee.Notify.Api.Entities.Request.FlightReport;
using Gardaria.Employee.Notify.Converter.IDtoConverter;
using WelsaLin.Domain.FlightReport.ValueObject.Questions;

namespace Gardaria.Employee.Notify.Converter.DtoConverter
{
    public class FlightReportQuestionsConverter : IFlightReportFacilitySectionsConverter
    {
        public FlightReportQuestions ToEntity(FlightReportQuestionsDto request)
        {
            return new FlightReportQuestions
            {
                DepartureSection = SectionsToEntity(request.DepartureSection),
                ArrivalSection = SectionsToEntity(request.ArrivalSection),
                Categories = request.Categories.Select(CategoriesToEntity).ToList()
            };
        }

        /// <summary>
        /// Categories hold delays and delays hold sub-delays; each level keeps its own ids and
        /// codes.
        /// </summary>
        private static Category CategoriesToEntity(CategoryDto dto)
        {
            return new Category()
            {
                Id = dto.Id,
                Code = dto.Code,
                Description = dto.Description,
                Delays = dto.Delays.Select(DelaysToEntity).ToList()

            };
        }
        private static Delay DelaysToEntity(DelayDto dto)
        {
            return new Delay()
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
            return new SubDelay()
            {
                DelayId = dto.DelayId,
                Code = dto.Code,
                CodeId = dto.CodeId,
                Description = dto.Description,
            };
        }
        /// <summary>
        /// The section title comes from the DTO's Text. Each question-section group pairs a
        /// question with its optional default answer, and both are handed to QuestionsToEntity
        /// together. The recursion stops at sections whose SubSections list is empty.
        /// </summary>
        private static FlightReportFacilitySection SectionsToEntity(SectionDto dto)
        {
            return new FlightReportFacilitySection()
            {
                Order = dto.Order,
                Title = dto.Text,
                Sector = dto.Sector,
                Code = dto.Code,
                Questions = dto.QuestionSectionGroups.Select(ss => QuestionsToEntity(ss.Question,ss.DefaultAnswer)).ToList(),
                SubSections = dto.SubSections.Select(SectionsToEntity).ToList(),
            };
        }

        /// <summary>
        /// A missing default answer stays null. A present one is mapped with the same
        /// AnswersToEntity used for the possible answers, which makes it a separate object rather
        /// than one of the PossibleAnswers entries.
        /// </summary>
        private static FlightReportFacilityQuestion QuestionsToEntity(FacilityQuestionRequest request, FacilityAnswerRequest defaultAnswerRequest)
        {
            return new FlightReportFacilityQuestion()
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
                QuestionId = request.QuestionId
            };
        }

        /// <summary>
        /// DefaultValue arrives as a string and is parsed with int.Parse only when it is not null;
        /// for example, "15" becomes 15. A non-numeric or out-of-range string throws instead of
        /// being skipped.
        /// </summary>
        private static FlightReportFacilityFreeQuestion SubQuestionsToEntity(FacilityFreeQuestionRequest request)
        {
            FlightReportFacilityFreeQuestion reportFacilityFreeQuestion = new FlightReportFacilityFreeQuestion()
            {
                Id = request.Id,
                Order = request.Order,
                QuestionId = request.QuestionId,
                Title = request.Title,
                IsVisible = request.IsVisible,
                
            };
            if (request.DefaultValue != null)
            {
                reportFacilityFreeQuestion.DefaultValue = int.Parse(request.DefaultValue);

            }
            return reportFacilityFreeQuestion;
        }
    }
}
