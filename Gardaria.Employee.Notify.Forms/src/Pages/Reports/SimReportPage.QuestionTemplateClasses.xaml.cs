/*
 * Builds, in code, the list cells for three kinds of report rows: a check box for a yes/no
 * question, a multiple-choice picker for a question's answers, and a pressable label frame for one
 * answer. Each LoadDataTemplate creates a ViewCell with its own NameScope, binds the control's
 * properties to paths on the row's binding context, and returns the cell. The check-box template
 * also searches its parentValues for an element named "Page" so that a click can run a command on
 * that page's data context.
 */
using System.Linq;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Forms.Controls.Common.PressableControls;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.@base;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame.Base;
using Gardaria.Employee.Forms.Controls.Pickers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports {
	public partial class SimReportPage : BaseNotifyPage {

		private sealed partial class CheckBoxQuestionTemplate {
			internal object LoadDataTemplate() {
				ViewCell viewCell = new ViewCell();
				// Names registered inside this cell resolve in this scope rather than in another
				// cell's.
				NameScope.SetNameScope(viewCell, new NameScope());

				PressableCheckBox pressableCheckBox = new PressableCheckBox();
				pressableCheckBox.SetBinding(PressableCheckBox.CheckBoxTextProperty, new Binding("QuestionTitle"));
				// Value and Pressed are both bound two-way to IsChecked, so a change to either
				// property on the control writes back to the same flag.
				pressableCheckBox.SetBinding(BasePressable.ValueProperty, new Binding("IsChecked", mode: BindingMode.TwoWay));
				pressableCheckBox.SetBinding(BasePressable.PressedProperty, new Binding("IsChecked", mode: BindingMode.TwoWay));

				// The behavior listens for the control's CheckBoxClicked event and runs the
				// actions in its Actions collection; the command action created below is its only
				// action.
				global::Behaviors.EventHandlerBehavior eventHandlerBehavior = new global::Behaviors.EventHandlerBehavior();
				eventHandlerBehavior.SetValue(global::Behaviors.EventHandlerBehavior.EventNameProperty, "CheckBoxClicked");

				global::Behaviors.InvokeCommandAction commandActionCheckBox = new global::Behaviors.InvokeCommandAction();
				// The path starts at the "Page" element's BindingContext, not at the row, so the
				// command is looked up on the page's data context.
				commandActionCheckBox.SetBinding(global::Behaviors.InvokeCommandAction.CommandProperty, new Binding("BindingContext.DataContext.PasswordSubQuestionCommand", source: FindByName("Page")));

				((global::Behaviors.BindableObjectCollection)eventHandlerBehavior.GetValue(global::Behaviors.BehaviorPropertiesBase.ActionsProperty)).Add(commandActionCheckBox);
				pressableCheckBox.Behaviors.Add(eventHandlerBehavior);

				viewCell.View = pressableCheckBox;
				return viewCell;
			}

			/// <summary>
			/// Walks parentValues in order, skips entries that are not BindableObjects, and returns
			/// the first match from any attached NameScope; returns null when parentValues is null
			/// or no scope holds the name.
			/// </summary>
			private object FindByName(string name) {
				if (parentValues == null)
					return null;

				foreach (BindableObject parent in parentValues.OfType<BindableObject>()) {
					object element = NameScope.GetNameScope(parent)?.FindByName(name);
					if (element != null)
						return element;
				}
				return null;
			}
		}

		private sealed class MultipleChoiceQuestionTemplate {
			internal object[] parentValues;
			internal SimReportPage root;

			internal object LoadDataTemplate() {
				ViewCell viewCell = new ViewCell();
				NameScope.SetNameScope(viewCell, new NameScope());

				MultipleChoice multipleChoice = new MultipleChoice();
				// For QuestionId 7 the AutomationId becomes "Report_Sim_RM_7".
				multipleChoice.SetBinding(Element.AutomationIdProperty, new Binding("QuestionId", stringFormat: "Report_Sim_RM_{0}"));
				multipleChoice.SetValue(MultipleChoice.DisplayMemberPathProperty, "Title");
				multipleChoice.SetBinding(MultipleChoice.TitleProperty, new Binding("QuestionTitle"));
				multipleChoice.SetBinding(MultipleChoice.ItemsSourceProperty, new Binding("Answers"));
				// Allows at most five answers to be selected.
				multipleChoice.SetValue(MultipleChoice.MaxSelectedItemsProperty, 5);
				multipleChoice.SetBinding(MultipleChoice.SelectionTitleProperty, new Binding("QuestionTitle"));
				multipleChoice.SetValue(MultipleChoice.ShowNumberPositionProperty, true);
				// Two-way, so the answers picked in the control are written back to
				// SelectedAnswers.
				multipleChoice.SetBinding(MultipleChoice.SelectedObjectsProperty, new Binding("SelectedAnswers", mode: BindingMode.TwoWay));

				viewCell.View = multipleChoice;
				return viewCell;
			}
		}

		private sealed class LabelFrameAnswerTemplate {
			internal object[] parentValues;
			internal SimReportPage root;

			internal object LoadDataTemplate() {
				ViewCell viewCell = new ViewCell();
				NameScope.SetNameScope(viewCell, new NameScope());

				PressableLabelFrame pressableFrame = new PressableLabelFrame();
				pressableFrame.SetBinding(Element.AutomationIdProperty, new Binding("AutomationId"));
				pressableFrame.SetBinding(PressableLabelFrame.TextProperty, new Binding("Title"));
				pressableFrame.SetValue(PressableFrame.ButtonHeightProperty, 44);
				pressableFrame.SetValue(PressableFrame.UnselectableProperty, true);
				pressableFrame.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
				pressableFrame.SetValue(PressableFrame.EnabledTextColorProperty, "#FFFFFF");
				pressableFrame.SetValue(PressableFrame.DisabledTextColorProperty, "#666666");
				pressableFrame.SetValue(PressableFrame.DisabledBackgroundColorProperty, "#f4f4f4");
				pressableFrame.SetValue(PressableFrame.BorderWidthProperty, 1);
				pressableFrame.SetValue(PressableFrame.CornerRadiusProperty, 5);
				// Value mirrors the answer's Title, the same text the frame displays.
				pressableFrame.SetBinding(PressableFrame.ValueProperty, new Binding("Title"));
				// Two-way, so pressing the frame sets IsSelected on the answer row, and a change
				// to IsSelected updates the frame.
				pressableFrame.SetBinding(PressableFrame.PressedProperty, new Binding("IsSelected", mode: BindingMode.TwoWay));
				pressableFrame.SetValue(PressableLabelFrame.FontSizeProperty, 13);

				viewCell.View = pressableFrame;
				return viewCell;
			}
		}
	}
}
