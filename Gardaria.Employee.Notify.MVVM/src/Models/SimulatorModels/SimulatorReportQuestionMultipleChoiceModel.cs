/*
 * Multiple-choice variant of the question model that keeps its selection in a separate object list
 * bound to the view, not in the answers' IsSelected flags.
 */
using System.Collections.Generic;
using System.Linq;
using MvvmCross.ViewModels;

namespace Gardaria.Employee.Notify.MVVM.Models.SimulatorModels
{
    public class SimulatorReportQuestionMultipleChoiceModel : SimulatorReportQuestionModel
    {
        private List<object> _selectedAnswers;

        public string SelectionTitle
        {
            get
            {
                // Case-sensitive match: a title containing "Event" gives Event, and any other
                // title gives Manoeuvre.
                if (Title.Contains("Event"))
                {
                    return "Event";
                }

                return "Manoeuvre";
            }
        }

        public List<object> SelectedAnswers
        {
            get => _selectedAnswers;
            set => SetProperty(ref _selectedAnswers, value);
        }

        public List<SimulatorReportPossibleAnswerModel> GetSelectedAnswers =>
            SelectedAnswers?.Cast<SimulatorReportPossibleAnswerModel>().ToList();

        /// <summary>
        /// A new empty list raises the change notification; the base reset of IsSelected flags does
        /// not run.
        /// </summary>
        public override void ClearQuestion()
        {
            SelectedAnswers = Enumerable.Empty<object>().ToList();
        }
    }
}
