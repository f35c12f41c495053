/*
 * Turns a flat list of line-check question responses into a tree of sections. SectionsToEntity
 * finds the distinct sections the questions point to. MapSection then gathers each section's
 * questions through MapQuestion, which maps nested questions and qualifications recursively.
 * Sections keep the order in which their Id first appears in the list. The copy of a section held
 * by a question is mapped without questions, so the tree does not loop back on itself.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.Api.Entities.Response;
using WelsaLin.Domain.LineCheck.ValueObject;

namespace Gardaria.Employee.Notify.Api.Entities.Extensions
{
    public static class LineCheckQuestionExtensions
    {
        public static LineCheckSections SectionsToEntity(this List<ResponseLineCheckQuestion> questions)
        {
            // Each question carries its own copy of its section, so grouping by Id and taking the
            // first copy leaves one per section; for example, questions in sections 3, 1, 3 give
            // section 3 and then section 1.
            var sections = questions.Select(i => i.Section).GroupBy(i => i.Id).Select(i => i.FirstOrDefault()).Select(section => MapSection(section, questions)).ToList();
            var response = new LineCheckSections
            {
                LineCheckSectionList = sections,
            };
            // The timestamp records when the mapping ran and does not come from the source data.
            response.LastUpdateUtc = System.DateTime.UtcNow;
            return response;
        }

        private static LineCheckSection MapSection(this ResponseLineCheckSections section, List<ResponseLineCheckQuestion> questions)
        {
            // When questions is null, as in the call from MapQuestion, Questions stays null rather
            // than becoming an empty list.
            return new LineCheckSection
            {
                Id = section.Id.ToString(),
                DisplayOrder = section.DisplayOrder,
                Code = section.Code,
                SectionName = section.SectionName,
                Sector = section.Sector,
                Questions = questions?
                    .Where(q => q.Section.Id.Equals(section.Id))
                    .Select(MapQuestion)
                    .ToList(),
            };
        }

        private static LineCheckQuestion MapQuestion(ResponseLineCheckQuestion responseLineCheckQuestion)
        {
            // Missing child questions or qualifications become empty lists, and a missing section
            // gives SectionId "0".
            LineCheckQuestion lineCheckQuestion = new LineCheckQuestion
            {
                DisplayOrder = responseLineCheckQuestion.DisplayOrder,
                Id = responseLineCheckQuestion.Id.ToString(),
                QuestionText = responseLineCheckQuestion.QuestionText,
                Section = responseLineCheckQuestion.Section != null ? MapSection(responseLineCheckQuestion.Section, null) : null,
                SectionId = responseLineCheckQuestion.Section != null ? responseLineCheckQuestion.Section.Id.ToString() : "0",
                Questions = responseLineCheckQuestion.Questions != null ? responseLineCheckQuestion.Questions.Select(MapQuestion).ToList() : Enumerable.Empty<LineCheckQuestion>().ToList(),
                Qualifications = responseLineCheckQuestion.Qualifications != null ? responseLineCheckQuestion.Qualifications.Select(MapQualifications).ToList() : Enumerable.Empty<LineCheckQualification>().ToList(),
            };
            // Only lists that hold both a Y code and an N code are reordered. Id is a string at
            // this point, so "10" sorts before "9".
            if (lineCheckQuestion.Qualifications.Any(q => q.Code == "Y") && lineCheckQuestion.Qualifications.Any(q => q.Code == "N"))
            {
                lineCheckQuestion.Qualifications = lineCheckQuestion.Qualifications.OrderBy(c => c.Id).ToList();
            }

            return lineCheckQuestion;
        }

        private static LineCheckQualification MapQualifications(ResponseLineCheckQualification responseLineCheckQualification)
        {
            return new LineCheckQualification
            {
                Order = responseLineCheckQualification.Order,
                Id = responseLineCheckQualification.Id.ToString(),
                Code = responseLineCheckQualification.Code,
                Color = responseLineCheckQualification.Color,
                Name = responseLineCheckQualification.Name
            };
        }
    }
}
