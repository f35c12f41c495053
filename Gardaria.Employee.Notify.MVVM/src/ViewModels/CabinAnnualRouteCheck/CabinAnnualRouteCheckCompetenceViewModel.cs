/*
 * Lets the user edit a copy of one competence question and writes the edits back to the caller's
 * question only when confirmed. Prepare keeps the caller's instance and binds the view to a clone,
 * so edits made on this page stay off the caller's question until FinishQuestion validates the
 * clone and copies its answer fields across. Back compares the selected answers of the question
 * and its sub-questions between the two, and asks for confirmation before leaving if they differ.
 * OnCompentceAnswerChange lets the user either restore the calculated answer or keep a different
 * one.
 */
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.CabinAnnualRouteCheck
{
    public class CabinAnnualRouteCheckCompetenceViewModel : BaseViewModel,
    IMvxViewModel<(string EvaluatedName, QuestionModel model), bool>
    {
        /// <summary>
        /// The caller's instance. The navigation result is only a bool, so the caller sees the
        /// edits only because FinishQuestion copies them onto this object.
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
        public IMvxCommand BackCommand
        {
            get => new MvxCommand(Back);
        }

        public IMvxCommand FinishQuestionCommand
        {
            get => new MvxCommand(FinishQuestion);
        }

        public IMvxCommand OnCompentceAnswerChangeCommand
        {
            get => new MvxCommand(OnCompentceAnswerChange);
        }

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public CabinAnnualRouteCheckCompetenceViewModel()
        {
        }

        public void Prepare((string EvaluatedName, QuestionModel model) parameter)
        {
            EvaluatedName = parameter.EvaluatedName;
            _originalQuestion = parameter.model;
            // Assigned to the field rather than through Question, so no property-changed
            // notification is raised here. Prepare must run before any command, because every
            // handler reads both fields.
            _question = _originalQuestion.Clone();
        }

        /// <summary>
        /// Nothing is copied if validation fails. On success, six answer-related members are copied
        /// from the clone to the original, and the page closes with true.
        /// </summary>
        public void FinishQuestion()
        {
            if (!Question.Validate())
            {
                ShowSnackError(AppResources.CabinAnnualRouteCheck_Evaluation_Competences_Validation);
                return;
            }
            _originalQuestion.PossibleAnswers = _question.PossibleAnswers;
            _originalQuestion.SubQuestions = _question.SubQuestions;
            _originalQuestion.SelectedAnswer = _question.SelectedAnswer;
            _originalQuestion.CalculatedAnswer = _question.CalculatedAnswer;
            _originalQuestion.IsCalculatedAnswerAvoided = _question.IsCalculatedAnswerAvoided;
            _originalQuestion.IsEnabledSelectAnswer = _question.IsEnabledSelectAnswer;
            NavigationService.Close(this, true);
        }

        private async void Back()
        {
            var firstSelectedId = _originalQuestion.SelectedAnswer.Value?.Entity.Id;
            var secondSelectedId = Question.SelectedAnswer.Value?.Entity.Id;

            // Compares only selected-answer ids. Two unset answers both give null, so they count
            // as equal. Each original sub-question is matched to the clone's sub-question with the
            // same Entity.Id. For example, if both top-level selections have id 3 and every
            // matched sub-question pair has the same selected id, the page closes with no prompt.
            if (firstSelectedId == secondSelectedId &&
                _originalQuestion.SubQuestions.All(sq => sq.SelectedAnswer.Value?.Entity.Id == _question.SubQuestions.FirstOrDefault(q => q.Entity.Id == sq.Entity.Id).SelectedAnswer.Value?.Entity.Id))
            {
                await NavigationService.Close(this, true);
            }
            else
            {
                // The page closes only from the confirm callback. Dismissing the dialog keeps the
                // user here, with the edited clone intact.
                await MessageService.ShowConfirmation(AppResources.Report_Exit_Without_Save_Title, null, AppResources.Report_Exit_Without_Save_LeftButton, null, AppResources.Confirm,
                    () =>
                    {
                        NavigationService.Close(this, true);
                    });
            }

        }
        /// <summary>
        /// Prompts only when the calculated answer has not already been overridden, both answers
        /// exist, and their ids differ. For example, with calculated id 2 and selected id 4, Cancel
        /// resets the selection to the calculated answer, while Confirm sets
        /// IsCalculatedAnswerAvoided so later changes return at the first check.
        /// </summary>
        private async void OnCompentceAnswerChange()
        {
            if (Question.IsCalculatedAnswerAvoided)
            {
                return;
            }
            if (Question.CalculatedAnswer == null || Question.SelectedAnswer.Value == null)
            {
                return;
            }
            if (Question.CalculatedAnswer.Entity.Id == Question.SelectedAnswer.Value.Entity.Id)
            {
                return;
            }
            await MessageService.ShowConfirmationImage(AppResources.CabinAnnualRouteCheck_Evaluation_Override_Answer, string.Empty, AppResources.Cancel,
                () =>
                {
                    Question.SelectedAnswer.Value = Question.CalculatedAnswer;
                },
                AppResources.Confirm,
                () =>
                {
                    Question.IsCalculatedAnswerAvoided = true;
                });
        }
    }
}
