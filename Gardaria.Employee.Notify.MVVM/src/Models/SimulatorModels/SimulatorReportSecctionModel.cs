/*
 * Bindable report section holding single-choice, multiple-choice and free-text questions, each
 * wrapped for validation. Status is derived from four flags, and each flag's setter raises a
 * Status notification so the bound view refreshes. Validate stores its result in IsValid, while
 * IsCompleted and HasChanges are set by callers, using HasAllQuestionsCompleted and
 * HasQuestionChanged to inspect the answers. ClearQuestions resets answers, errors and flags
 * together.
 */
using System.Collections.Generic;
using System.Linq;
using MvvmCross.ViewModels;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Notify.MVVM.Models.SimulatorModels
{
    public class SimulatorReportSecctionModel : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// Starts valid so a new section shows Blank rather than Error.
        /// </summary>
        private bool _isValid = true;
        private bool _isCompleted;
        private bool _isCollapsed;
        private bool _hasChanges;

        public string Title { get; set; }

        public string Code { get; set; }

        public List<ValidatableObject<SimulatorReportQuestionModel>> Questions { get; set; }

        public List<ValidatableObject<SimulatorReportFreeQuestionModel>> FreeQuestions { get; set; }

        public bool IsCollapsed
        {
            get => _isCollapsed;
            set
            {
                SetProperty(ref _isCollapsed, value);
                RaisePropertyChanged(nameof(Status));
            }
        }

        /// <summary>
        /// Checked in priority order. Example: with HasChanges true and IsCollapsed false, the
        /// status is WithChanges even when the section is invalid; once collapsed, an invalid
        /// section shows Error, otherwise Completed or Blank.
        /// </summary>
        public SimulatorReportStatus Status
        {
            get
            {
                if (HasChanges && !IsCollapsed)
                {
                    return SimulatorReportStatus.WithChanges;
                }

                if (!IsValid)
                {
                    return SimulatorReportStatus.Error;
                }

                if (IsCompleted)
                {
                    return SimulatorReportStatus.Completed;
                }

                return SimulatorReportStatus.Blank;
            }
        }

        public bool IsValid
        {
            get => _isValid;
            set
            {
                SetProperty(ref _isValid, value);
                RaisePropertyChanged(nameof(Status));
            }
        }

        public bool IsCompleted
        {
            get => _isCompleted;
            set
            {
                SetProperty(ref _isCompleted, value);
                RaisePropertyChanged(nameof(Status));
            }
        }

        public bool HasChanges
        {
            get => _hasChanges;
            set
            {
                SetProperty(ref _hasChanges, value);
                RaisePropertyChanged(nameof(Status));
            }
        }

        public bool Validate()
        {
            var valid = true;

            // The &= operator does not short-circuit, so every question's Validate runs and all
            // errors are filled in even after the first failure.
            Questions.ForEach(q => valid &= q.Validate());
            FreeQuestions.ForEach(q => valid &= q.Validate());

            return IsValid = valid;
        }

        public bool HasAllQuestionsCompleted()
        {
            // The exact type comparison separates multiple-choice questions from the rest; hidden
            // questions are ignored.
            var simpleQuestions = Questions.Where(q =>
                q.Value.GetType() != typeof(SimulatorReportQuestionMultipleChoiceModel) && q.Value.IsVisible).ToList();

            var multiQuestions = Questions
                .Where(q => q.Value.GetType() == typeof(SimulatorReportQuestionMultipleChoiceModel) && q.Value.IsVisible).ToList();
            
            if (simpleQuestions.TrueForAll(v => v.Value.SelectedAnswer != null))
            {
                // Multiple-choice questions without rules, such as the mapper's notices questions,
                // always count as complete; those with rules need a non-empty selection.
                if (multiQuestions.TrueForAll(mq => mq.Validations.Any() ? (mq.Value as SimulatorReportQuestionMultipleChoiceModel).SelectedAnswers?.Any() == true : true))
                {
                    // A free question is checked only when it has rules and is visible; it then
                    // needs non-empty text.
                    return FreeQuestions.TrueForAll(fv => fv.Validations.Any() && fv.Value.IsVisible ? !string.IsNullOrEmpty(fv.Value.Value) : true);
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true once any visible single-choice question has a selection, any visible
        /// multiple-choice question has items, or any free question has text, whether visible or
        /// not.
        /// </summary>
        public bool HasQuestionChanged()
        {
            var simpleQuestions = Questions.Where(q =>
                q.Value.GetType() != typeof(SimulatorReportQuestionMultipleChoiceModel) && q.Value.IsVisible).ToList();

            var multiQuestions = Questions
                .Where(q => q.Value.GetType() == typeof(SimulatorReportQuestionMultipleChoiceModel) && q.Value.IsVisible).ToList();

            if (simpleQuestions.Any(q => q.Value.SelectedAnswer != null))
            {
                return true;
            }

            if (multiQuestions.Any(mq => (mq.Value as SimulatorReportQuestionMultipleChoiceModel).SelectedAnswers?.Any() == true))
            {
                return true;
            }

            if (FreeQuestions.Any(fq => !string.IsNullOrEmpty(fq.Value.Value)))
            {
                return true;
            }
            
            return false;
        }

        public void ClearQuestions()
        {
            HasChanges = false;
            Questions.ForEach(q =>
            {
                q.Value.ClearQuestion();
                // Errors and IsValid are reset directly instead of by re-running validation, so
                // every question shows no error after clearing.
                q.Errors?.Clear();
                q.IsValid = true;
            });
            FreeQuestions.ForEach(fq =>
            {
                // Free answers go back to null, not the mapper's empty string; the checks above
                // treat both as unanswered.
                fq.Value.Value = null;
                fq.Errors?.Clear();
                fq.IsValid = true;
            });
            IsValid = true;
            IsCompleted = false;
        }
    }
}
