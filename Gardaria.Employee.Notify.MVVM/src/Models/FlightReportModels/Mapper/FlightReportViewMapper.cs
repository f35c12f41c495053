/*
 * Converts domain flight-report questionnaire objects into view-side objects of the same names. A
 * section recursively maps its sub-sections and questions; a question maps its sub-questions and
 * possible answers. Among the possible answers, the one whose Id matches the question's default
 * answer is marked selected. After building a section, the mapper copies the selected sector
 * answer into SectorAnswer, when a sector question exists, and calls SectorSelected.
 */
using System.Linq;
using Gardaria.Employee.Resources;
using WelsaLin.Domain.FlightReport.ValueObject.Questions;

namespace Gardaria.Employee.Notify.MVVM.Models.FlightReportModels.Mapper
{
    public static class FlightReportViewMapper
    {
        #region Expose Methods

        /// <summary>
        /// Recurses through SubSections; a null collection on the entity stays null on the view
        /// section, and an empty one becomes an empty list.
        /// </summary>
        public static FlightReportFacilitySection GetSectionFromEntity(this WelsaLin.Domain.FlightReport.ValueObject.Questions.FlightReportFacilitySection entity)
        {
            var section = new FlightReportFacilitySection()
            {
                Order = entity.Order,
                Title = entity.Title,
                Code = entity.Code,
                SubSections = entity.SubSections?.Select(GetSectionFromEntity).ToList(),
                Questions = entity.Questions?.Select(GetQuestionFromEntity).ToList(),
                Sector = entity.Sector,
            };

            // Runs after the object initializer, so every mapped property is already set when
            // SectorQuestion is read.
            if (section.SectorQuestion != null)
            {
                // Takes the first answer with IsSelected set; the result is null when no answer is
                // selected or PossibleAnswers is null.
                section.SectorAnswer.Value = section.SectorQuestion.PossibleAnswers?.FirstOrDefault(a => a.IsSelected);

                section.SectorSelected();
            }

            return section;
        }
        public static FlightReportFacilityQuestion GetQuestionFromEntity(WelsaLin.Domain.FlightReport.ValueObject.Questions.FlightReportFacilityQuestion entity)
        {
            return new FlightReportFacilityQuestion()
            {
                QuestionId = entity.QuestionId,
                Order = entity.Order,
                Title = entity.Title,
                Code = entity.Code,
                DefaultAnswer = entity.DefaultAnswer != null ? GetAnswerFromEntity(entity.DefaultAnswer, null) : null,
                SubQuestions = entity.SubQuestions?.Select(GetFreeQuestionFromEntity).ToList(),
                PossibleAnswers = entity.PossibleAnswers?.Select(answer => GetAnswerFromEntity(answer, entity.DefaultAnswer)).ToList(),
                IsSubQuestionVisible = entity.DefaultAnswer == null ? false : entity.DefaultAnswer.Code == "Y"
            };
        }
        public static FlightReportFacilityFreeQuestion GetFreeQuestionFromEntity(WelsaLin.Domain.FlightReport.ValueObject.Questions.FlightReportFacilityFreeQuestion entity)
        {
            var question = new FlightReportFacilityFreeQuestion()
            {
                QuestionId = entity.Id,
                Order = entity.Order,
                Title = entity.Title,
                IsVisible = entity.IsVisible,
                DefaultValue = entity.DefaultValue
            };
            // Seeds the input field with the default value so the question starts out showing it.
            question.NumberValue.Value = question.DefaultValue;
            return question;
        }


        #endregion

        #region Private Methods

        /// <summary>
        /// Selection is decided by Id equality: with a default answer of Id 7 and possible answers
        /// of Ids 5 and 7, only Id 7 is selected, and with no default none is.
        /// </summary>
        static FlightReportFacilityAnswer GetAnswerFromEntity(WelsaLin.Domain.FlightReport.ValueObject.Questions.FlightReportFacilityAnswer entity, WelsaLin.Domain.FlightReport.ValueObject.Questions.FlightReportFacilityAnswer defaultAnswer)
        {

            return new FlightReportFacilityAnswer()
            {
                AnswerId = entity.Id,
                Order = entity.Order,
                Code = entity.Code,
                QuestionId = entity.QuestionId,
                Title = entity.Title,
                IsSelected = defaultAnswer == null ? false : (defaultAnswer.Id == entity.Id)
            };
        }

        #endregion
    }
}
