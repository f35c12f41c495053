/*
 * Builds Xamarin.Forms view cells in code for report questions: a single-choice question becomes a
 * horizontal row of pressable answer frames, and a question group becomes a collapsible header
 * holding a vertical list of its questions. Each loader returns a ViewCell whose controls bind to
 * the item it is given, reading question data under "Value" and validation state from IsValid and
 * Errors. Loaders are handed to DataTemplate as factories, so the templates nest: answers come
 * from LoadAnswerCell and grouped questions from LoadGroupQuestionCell.
 */
using Gardaria.Employee.Forms.Controls.Base;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers.Base;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame.Base;
using Gardaria.Employee.Forms.Controls.Layouts;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Notify.MVVM.Services.Report.Questions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports;

public partial class SimReportPage : BaseNotifyPage
{
	private object LoadSingleChoiceQuestionCell()
	{
		var answers = new PressableScrollableCollection();
		// The automation id comes from the question id; for example, an id of 7 yields
		// "Report_Sim_7_Error".
		answers.SetBinding(PressableScrollableCollection.ErrorAutomationIdProperty, new Binding("Value.QuestionId", stringFormat: "Report_Sim_{0}_Error"));
		answers.SetBinding(PressableScrollableCollection.ItemsSourceProperty, new Binding("Value.Answers"));
		// An asterisk is appended to the title, so "Condition" is shown as "Condition*".
		answers.SetBinding(BasePressableContainer.TitleProperty, new Binding("Value.QuestionTitle", stringFormat: "{0}*"));
		// TwoWay lets the validity the control computes flow back into the item's IsValid, and
		// lets the item push its own validity into the control.
		answers.SetBinding(ValidatableControl.IsValidProperty, new Binding("IsValid", BindingMode.TwoWay));
		answers.SetBinding(VisualElement.IsEnabledProperty, new Binding("Value.IsEnabled", BindingMode.TwoWay));
		answers.SetBinding(ValidatableControl.ErrorsProperty, new Binding("Errors", BindingMode.TwoWay));
		answers.SetValue(BasePressableContainer.SpacingContentProperty, 10);
		answers.SetValue(View.MarginProperty, new Thickness(0d, 0d, 0d, 20d));
		answers.SetValue(BasePressableContainer.OrientationProperty, (PressableContainerOrientation?)PressableContainerOrientation.Horizontal);
		// DataTemplate calls LoadAnswerCell once per answer, so each answer gets its own frame.
		answers.SetValue(PressableScrollableCollection.DataTemplateProperty, new DataTemplate(LoadAnswerCell));
		return new ViewCell { View = answers };
	}

	private object LoadAnswerCell()
	{
		var answer = new PressableLabelFrame();
		answer.SetBinding(Element.AutomationIdProperty, new Binding("AutomationId"));
		answer.SetBinding(PressableLabelFrame.TextProperty, new Binding("Title"));
		answer.SetValue(PressableFrame.ButtonHeightProperty, 34);
		answer.SetValue(PressableFrame.UnselectableProperty, true);
		answer.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
		// When enabled, the answer's Color is used for both fill and border, with white text.
		answer.SetBinding(PressableFrame.EnabledBackgroundColorProperty, new Binding("Color"));
		answer.SetValue(PressableFrame.EnabledTextColorProperty, "#FFFFFF");
		answer.SetBinding(PressableFrame.EnabledBorderColorProperty, new Binding("Color"));
		answer.SetValue(PressableFrame.DisabledTextColorProperty, "#666666");
		// When disabled, the colored border stays on a white background with grey text.
		answer.SetBinding(PressableFrame.DisabledBorderColorProperty, new Binding("Color"));
		answer.SetValue(PressableFrame.DisabledBackgroundColorProperty, "#FFFFFF");
		answer.SetValue(PressableFrame.BorderWidthProperty, 1);
		answer.SetValue(PressableFrame.CornerRadiusProperty, 5);
		answer.SetBinding(PressableFrame.ValueProperty, new Binding("Title"));
		// TwoWay writes a press back to the answer's IsSelected, so the selection is held in the
		// answer items.
		answer.SetBinding(PressableFrame.PressedProperty, new Binding("IsSelected", BindingMode.TwoWay));
		answer.SetValue(PressableLabelFrame.FontSizeProperty, 13);
		return new ViewCell { View = answer };
	}

	private object LoadQuestionGroupCell()
	{
		// The list is created first because it is set as the container's content further down.
		var questions = new PressableScrollableCollection();
		var container = new LabelArrowExpandableContainer();
		container.SetBinding(LabelExpandableContainer.TitleTextProperty, new Binding("Value.QuestionTitle"));
		container.SetBinding(ValidatableControl.IsValidProperty, new Binding("IsValid", BindingMode.TwoWay));
		// Unlike the single-choice cell, Errors binds with the default mode.
		container.SetBinding(ValidatableControl.ErrorsProperty, new Binding("Errors"));
		// Groups start collapsed until the header is used to expand them.
		container.SetValue(BaseExpandableContainer.IsCollapsedProperty, true);
		container.SetValue(VisualElement.BackgroundColorProperty, Color.White);
		container.SetValue(LabelExpandableContainer.TitleSizeProperty, 15d);
		container.SetValue(LabelExpandableContainer.HeaderHeightProperty, 44d);
		container.SetValue(LabelExpandableContainer.TitleColorProperty, Color.FromHex("#666666"));
		container.SetValue(BaseExpandableContainer.HeaderPaddingProperty, new Thickness(11d, 0d, 11d, 0d));
		questions.SetBinding(PressableScrollableCollection.ItemsSourceProperty, new Binding("Value.Questions"));
		questions.SetValue(BasePressableContainer.OrientationProperty, (PressableContainerOrientation?)PressableContainerOrientation.Vertical);
		// Each question in the group is rendered by LoadGroupQuestionCell.
		questions.SetValue(PressableScrollableCollection.DataTemplateProperty, new DataTemplate(LoadGroupQuestionCell));
		container.SetValue(BaseExpandableContainer.ContentContainerProperty, questions);
		return new ViewCell { View = container };
	}
}
