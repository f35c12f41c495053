/*
 * Bindable single-choice question of a simulator report, with optional nested sub-questions. The
 * selected answer is whichever possible answer has IsSelected set. Validate checks that the
 * sub-question answers agree with the rating code of that selection.
 */
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.Resources;
using WelsaLin.CrossCutting;

namespace Gardaria.Employee.Notify.MVVM.Models.SimulatorModels
{
    public class SimulatorReportQuestionModel : MvxNotifyPropertyChanged
    {
        private bool _isVisible;
        private bool _isEnabled;
        private bool _isSubQuestionValid;

        public int QuestionId { get; set; }

        public string Code { get; set; }

        public string Title { get; set; }

        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }

        public bool IsSubQuestionValid
        {
            get => _isSubQuestionValid;
            set => SetProperty(ref _isSubQuestionValid, value);
        }

        public List<SimulatorReportQuestionModel> Questions { get; set; }

        public List<SimulatorReportPossibleAnswerModel> PossibleAnswers { get; set; }

        public SimulatorReportPossibleAnswerModel PreviusSelectedAnswer { get; set; }

        /// <summary>
        /// The first flagged answer wins when several are selected; this is null when none is
        /// selected or PossibleAnswers is null.
        /// </summary>
        public SimulatorReportPossibleAnswerModel SelectedAnswer => PossibleAnswers?.FirstOrDefault(a => a.IsSelected);

        public bool IsFreeQuestion => PossibleAnswers.IsNullOrEmpty();

        /// <summary>
        /// The cross prompt is shown for Poor or StandardMinus, and the check prompt for any other
        /// code, including no selection.
        /// </summary>
        public string SubQuestionMessage => SelectedAnswer?.Code == "Poor" || SelectedAnswer?.Code == "StandardMinus"
            ? AppResources.SimulatorReport_SubQuestion_Cross
            : AppResources.SimulatorReport_SubQuestion_Check;

        public bool HasSubQuestions => Questions.HasItems();

        public SimulatorReportQuestionModel()
        {
            IsSubQuestionValid = true;
        }

        public bool Validate()
        {
            if (Questions == null || !Questions.Any())
            {
                return IsSubQuestionValid = true;
            }

            var answers = Questions.SelectMany(q => q.PossibleAnswers).Where(a => a.IsSelected);
            // Reads SelectedAnswer.Code, so an answer must be selected whenever sub-questions
            // exist. Example: with Poor selected and sub-answers NO, NO, YES, only two are NO, so
            // the result is false; a third NO makes it true.
            switch (SelectedAnswer.Code)
            {
                case "Poor":
                case "StandardMinus":
                    return IsSubQuestionValid = answers.Count(a => a.Code == "NO") >= 3;
                case "Good":
                    return IsSubQuestionValid = answers.Count(a => a.Code == "YES") >= 3;
                default:
                    // Other codes pass but leave IsSubQuestionValid at its last value.
                    return true;
            }
        }

        /// <summary>
        /// Deselects this question's answers only; selections on sub-questions are left as they
        /// are.
        /// </summary>
        public virtual void ClearQuestion()
        {
            PreviusSelectedAnswer = null;
            PossibleAnswers.ForEach(a => a.IsSelected = false);
        }
    }
}
