/*
 * Lets the user answer one competence question and its sub-questions on a working clone, and
 * writes the answers back only when they pass validation. Prepare keeps the caller's question and
 * gives the view a clone. FinishQuestion validates the clone, copies its answer fields onto the
 * original and closes with true. Back compares the selected answers of both by entity Id: it
 * closes at once when nothing changed, and otherwise asks for confirmation before leaving without
 * writing the edits back.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.CabinCrewImprovementCheck
{
    public class CabinCrewImprovementCheckCompetenceViewModel : BaseViewModel, IMvxViewModel<(string evaluatedName, QuestionModel question), bool>
    {
        /// <summary>
        /// The caller's own instance, which receives the edits only in FinishQuestion.
        /// </summary>
        private QuestionModel _originalQuestion;
        private QuestionModel _question;
        public QuestionModel Question
        {
            get => _question;
            set => SetProperty(ref _question, value);
        }

        private string _evaluatedName;

        public string EvaluatedName
        {
            get => _evaluatedName;
            set => SetProperty(ref _evaluatedName, value);
        }

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public CabinCrewImprovementCheckCompetenceViewModel()
        {
        }

        public IMvxCommand BackCommand => new MvxCommand(Back);
        public IMvxCommand FinishQuestionCommand => new MvxCommand(FinishQuestion);

        public void Prepare((string evaluatedName, QuestionModel question) parameter)
        {
            EvaluatedName = parameter.evaluatedName;
            _originalQuestion = parameter.question;
            // Set on the field directly, so no property change is raised here; the view edits the
            // clone and the original stays untouched until FinishQuestion.
            _question = _originalQuestion.Clone();
        }

        public void FinishQuestion()
        {
            if (!Question.Validate())
            {
                ShowSnackError(AppResources.CabinAnnualRouteCheck_Evaluation_Competences_Validation);
                return;
            }

            // Only these five members are copied back; any other change made on the clone stays
            // there.
            _originalQuestion.PossibleAnswers = _question.PossibleAnswers;
            _originalQuestion.SubQuestions = _question.SubQuestions;
            _originalQuestion.SelectedAnswer = _question.SelectedAnswer;
            _originalQuestion.CalculatedAnswer = _question.CalculatedAnswer;
            _originalQuestion.IsCalculatedAnswerAvoided = _question.IsCalculatedAnswerAvoided;
            NavigationService.Close(this, true);
        }

        private async void Back()
        {
            //Check all fields
            if (_originalQuestion.SelectedAnswer.Value?.Entity.Id == _question.SelectedAnswer.Value?.Entity.Id
                && _originalQuestion.SubQuestions.All(sq =>
                    sq.SelectedAnswer.Value?.Entity.Id == _question.SubQuestions
                        .FirstOrDefault(q => q.Entity.Id == sq.Entity.Id).SelectedAnswer.Value?.Entity.Id))
            {
                // Every selected answer matches the original, so there is nothing to lose and the
                // screen closes at once.
                await NavigationService.Close(this, true);
            }
            else
            {
                // The close callback runs only when the user picks the confirm button, and no
                // answers are written back on this path.
                await MessageService.ShowConfirmation(AppResources.Report_Exit_Without_Save_Title, null, AppResources.Report_Exit_Without_Save_LeftButton,
                    null, AppResources.Confirm, () => NavigationService.Close(this, true));
            }
        }
    }
}
