using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Notify.MVVM.Models.FlightReportModels
{
    public class FlightReportFacilityQuestion : MvxNotifyPropertyChanged
    {

        public const string DepartureQuestionCode = "Departure";
        public const string ArrivalQuestionCode = "Arrival";

        private bool _isSubQuestionVisible;

        public long Id { get; set; }
        public int QuestionId { get; set; }
        public int Order { get; set; }
        public string Title { get; set; }
        public string Code { get; set; }
        public FlightReportFacilityAnswer DefaultAnswer { get; set; }
        public List<FlightReportFacilityFreeQuestion> SubQuestions { get; set; }
        public List<FlightReportFacilityAnswer> PossibleAnswers { get; set; }

        /// <summary>
        /// Computed on each read, so code that changes IsSelected must raise this property itself,
        /// as ResetQuestion does.
        /// </summary>
        public FlightReportFacilityAnswer SelectedAnswer => PossibleAnswers.FirstOrDefault(a => a.IsSelected);

        public IMvxCommand<FlightReportFacilityAnswer> SelectedAnswerCommand
        {
            get
            {
                // A new command object is created on every read.
                return new MvxCommand<FlightReportFacilityAnswer>(OnSelectedAnswer);
            }
        }

        public bool IsSubQuestionVisible
        {
            get { return _isSubQuestionVisible; }
            set
            {
                SetProperty(ref _isSubQuestionVisible, value);
            }
        }
        public bool IsYesSelected => SelectedAnswer != null && SelectedAnswer.Code == "Y";
        public bool Validate()
        {
            bool res = true;
            if (IsSubQuestionVisible)
            {
                // The sub-questions are only checked while they are shown. Once one visible
                // sub-question fails, res stays false and the later ones are skipped by the &&
                // short-circuit.
                SubQuestions.Where(q => q.IsVisible).ToList().ForEach(q => res = res && q.Validate());
            }
            return res;
        }
        public void OnSelectedAnswer(FlightReportFacilityAnswer answer)
        {
            // Sub-questions are shown only for an answer with code "Y" and only when at least one
            // of them is visible; any other answer hides them.
            IsSubQuestionVisible = answer.Code == "Y" && SubQuestions.Any(sq => sq.IsVisible);
        }

        public void ResetQuestion()
        {
            if (SubQuestions != null && SubQuestions.Any())
            {
                // Each sub-question gets its default value back and is marked valid, so old error
                // states disappear.
                SubQuestions.ForEach(sq =>
                {
                    sq.NumberValue.Value = sq.DefaultValue;
                    sq.NumberValue.IsValid = true;
                });
            }

            // Without a default answer the selections are left as they are.
            if (DefaultAnswer == null)
                return;

            PossibleAnswers.ForEach(a =>
            {
                // Answers are matched by Code rather than AnswerId, so every possible answer
                // sharing the default's code becomes selected.
                a.IsSelected = a.Code == DefaultAnswer.Code;
            });
            OnSelectedAnswer(DefaultAnswer);
            RaisePropertyChanged(nameof(SelectedAnswer));

        }
    }
}
