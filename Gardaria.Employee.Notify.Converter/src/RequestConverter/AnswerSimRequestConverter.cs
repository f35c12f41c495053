/*
 * Recursively converts a tree of simulator question requests into SimQuestion models, passing each
 * question's nested Questions back through the same method and mapping each answer's id, title and
 * colour.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Entities.DataModel.Base;
using Gardaria.Employee.Notify.Api.Entities.Request.SIMRequest;
using Gardaria.Employee.Notify.Converter.IRequestConverter;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.Converter.RequestConverter
{
    public class AnswerSimRequestConverter : IAnswerSimRequestConverter
    {
        public List<SimQuestion> Convert(List<QuestionSimRequest> list)
        {
            if (list == null)
            {
                // A null list returns null, which ends the recursion: a question with no
                // sub-questions keeps a null Questions list.
                return null;
            }
            return list.Select(q =>
            {
                SimQuestion question = new SimQuestion();
                ((BaseEntity)question).Id = q.Id.ToString();
                question.MinRequired = q.MinRequired;
                question.QuestionId = q.Id;
                question.QuestionTitle = q.Title;
                question.Questions = Convert(q.Questions);
                // A null Section or a null Answers list throws NullReferenceException and aborts
                // the whole conversion.
                question.SectionId = q.Section.Id;
                question.Code = q.Code;
                question.Answers = q.Answers.Select(a => new SimAnswer
                {
                    Id = a.Id,
                    Title = a.Title,
                    Color = a.Color
                }).ToList();
                return question;
            }).ToList();
        }
    }
}
