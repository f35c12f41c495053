/*
 * Converts line-check questions between a domain value object and the MVVM model in both
 * directions, and deep-copies the MVVM model. Each single-question method returns null for null
 * input, and each collection overload maps item by item into an eager List. Nested sub-questions
 * are handled by recursing into the collection overloads, while qualifications and sections go to
 * their own mappers. The domain keeps Id as a string and the model as an int.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Models.LineCheckModels;
using DomainLineCheckQuestion = WelsaLin.Domain.LineCheck.ValueObject.LineCheckQuestion;
using MvxLineCheckQuestion = Gardaria.Employee.Notify.MVVM.Models.LineCheckModels.LineCheckQuestion;

namespace Gardaria.Employee.Notify.MVVM.Mappers.Reports.LineCheck {
    public static class LineCheckQuestionMapper
    {
        /// <summary>
        /// The list is built at once, so a null item in the input becomes a null entry rather than
        /// being skipped.
        /// </summary>
        public static IEnumerable<MvxLineCheckQuestion> Convert(IEnumerable<DomainLineCheckQuestion> questions) {
            if (questions == null)
                return null;
            return questions.Select(Convert).ToList();
        }

        public static MvxLineCheckQuestion Convert(DomainLineCheckQuestion question) {
            if (question == null)
                return null;
            // The Id is read with int.Parse, so "12" becomes 12, a non-numeric Id throws
            // FormatException, and a null Id throws ArgumentNullException.
            return new MvxLineCheckQuestion {
                DisplayOrder = question.DisplayOrder,
                Id = int.Parse(question.Id),
                QuestionTitle = question.QuestionText,
                Qualifications = LineCheckQualificationMapper.Convert(question.Qualifications)?.ToObservableCollection(),
                Section = LineCheckSectionMapper.Convert(question.Section),
                Questions = question.Questions != null ? Convert(question.Questions).ToObservableCollection() : null
            };
        }

        public static IEnumerable<DomainLineCheckQuestion> Convert(IEnumerable<MvxLineCheckQuestion> questions) {
            if (questions == null)
                return null;
            return questions.Select(Convert).ToList();
        }

        public static DomainLineCheckQuestion Convert(MvxLineCheckQuestion question) {
            if (question == null)
                return null;
            // Observable collections are turned back into plain lists, and the Id is written with
            // ToString, so 12 becomes "12".
            return new DomainLineCheckQuestion {
                DisplayOrder = question.DisplayOrder,
                Id = question.Id.ToString(),
                QuestionText = question.QuestionTitle,
                Qualifications = LineCheckQualificationMapper.Convert(question.Qualifications)?.ToList(),
                Section = LineCheckSectionMapper.Convert(question.Section),
                Questions = question.Questions != null ? Convert(question.Questions).ToList() : null
            };
        }


        public static IEnumerable<MvxLineCheckQuestion> Clone(IEnumerable<MvxLineCheckQuestion> questions) {
            if (questions == null)
                return null;
            return questions.Select(Clone).ToList();
        }

        public static MvxLineCheckQuestion Clone(MvxLineCheckQuestion question) {
            if (question == null)
                return null;
            // Qualifications are cloned before the model is built so that PreviousSelected can
            // point at the first selected item in the new collection. It is null when no
            // qualification is selected or when there are none.
            var qualifications = LineCheckQualificationMapper.Clone(question.Qualifications)?.ToObservableCollection();
            return new MvxLineCheckQuestion {
                DisplayOrder = question.DisplayOrder,
                Id = question.Id,
                QuestionTitle = question.QuestionTitle,
                Section = LineCheckSectionMapper.Clone(question.Section),
                Qualifications = qualifications,
                Questions = question.Questions != null
                        ? Clone(question.Questions).ToObservableCollection()
                        : null,
                PreviousSelected = qualifications?.FirstOrDefault(qua => qua.IsSelected)
            };
        }
    }
}
