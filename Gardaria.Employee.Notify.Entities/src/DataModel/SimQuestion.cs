/*
 * Questionnaire question entity that can nest answers and child questions, each list kept as text
 * in its paired blob property.
 */
using System.Collections.Generic;
using System.Linq;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Notify.Entities.DataModel.Base;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class SimQuestion : NotifyBaseEntity
    {
        public int QuestionId { get; set; }
        public string QuestionTitle { get; set; }
        public int? MinRequired { get; set; }
        public string Code { get; set; }

        [TextBlob(nameof(answersBlobbed))]
        public List<SimAnswer> Answers { get; set; }
        public string answersBlobbed { get; set; }
        
        [TextBlob(nameof(questionsBlobbed))]
        public List<SimQuestion> Questions { get; set; }
        public string questionsBlobbed { get; set; }
        public int SectionId { get; set; }

        /// <summary>
        /// Starts both lists empty, so code that reads a freshly built question can enumerate them
        /// without null checks.
        /// </summary>
        public SimQuestion()
        {
            Answers = Enumerable.Empty<SimAnswer>().ToList();
            Questions = Enumerable.Empty<SimQuestion>().ToList();
        }
    }

    /// <summary>
    /// Answer option with an id, title, color and selection flag.
    /// </summary>
    public class SimAnswer
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Color { get; set; }
        public bool IsSelected { get; set; }
    }
}
