/*
 * Builds the button list for a question dialog from parallel lists of labels and commands, pairing
 * each label with the command at the same index.
 */
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Services.IModels;

namespace Gardaria.Employee.MVVM.Models
{
    public class ButtonsQuestionDialogParams : MvxNotifyPropertyChanged, IButtonsQuestionDialogParams
    {
        private MvxObservableCollection<IButtonQuestionDialogFrame> _frames { get; set; }
        public MvxObservableCollection<IButtonQuestionDialogFrame> Frames { get { return _frames; } set { _frames = value; RaisePropertyChanged(() => Frames); } }

        public ButtonsQuestionDialogParams(List<string> frameNames, MvxObservableCollection<MvxAsyncCommand> actions)
        {
            MvxObservableCollection<IButtonQuestionDialogFrame> frames = new MvxObservableCollection<IButtonQuestionDialogFrame>();
            // Creates one frame per name, with Id set to the index and the name embedded in
            // AutomationId. When actions is shorter than frameNames, ElementAtOrDefault leaves the
            // extra frames with a null Action, and extra actions are ignored. For example, names A
            // and B with a single action leave B without a command.
            for (int i = 0; i < frameNames.Count(); i++)
            {
                ButtonQuestionDialogFrame frame = new ButtonQuestionDialogFrame();
                frame.IsSelected = false;
                frame.AutomationId = $"ButtonsQuestionDialog - {frameNames.ElementAtOrDefault(i)}";
                frame.Id = i;
                frame.Text = frameNames.ElementAtOrDefault(i);
                frame.Action = actions.ElementAtOrDefault(i);
                frames.Add(frame);
            }
            // Assigned once, after all frames are filled, so listeners get a single Frames
            // notification.
            Frames = frames;
        }
    }
}
