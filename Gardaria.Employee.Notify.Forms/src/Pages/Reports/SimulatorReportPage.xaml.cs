/*
 * Builds a page whose cell factory turns one competence item into a vertical, validatable list of
 * possible answers, with selection changes sent to a command on the page's report.
 */
using Gardaria.Employee.Forms.Controls.Base;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers.Base;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SimulatorReportPage : BaseNotifyPage
	{
		public SimulatorReportPage ()
		{
			InitializeComponent ();
		}

		private object CreateCompetenceCell ()
		{
			var cell = new PressableScrollableCollection ();
			cell.StyleId = "Cell";
			// The format appends an asterisk, so a title of Teamwork displays as Teamwork*.
			cell.SetBinding (BasePressableContainer.TitleProperty, new Binding ("Value.Title", stringFormat: "{0}*"));
			cell.SetValue (BasePressableContainer.OrientationProperty, PressableContainerOrientation.Vertical);
			// Two-way, so validation results set on the control flow back into the item's Errors
			// and IsValid.
			cell.SetBinding (ValidatableControl.ErrorsProperty, new Binding ("Errors", BindingMode.TwoWay));
			cell.SetBinding (ValidatableControl.IsValidProperty, new Binding ("IsValid", BindingMode.TwoWay));
			cell.SetValue (BasePressableContainer.SpacingContentProperty, 10);
			cell.Margin = new Thickness (0, 0, 0, 20);
			cell.SetBinding (VisualElement.IsEnabledProperty, new Binding ("Value.IsEnabled"));
			// The binding source is Page because the cell's own context is the item, so the
			// command path must start from the page's BindingContext.
			cell.SetBinding (PressableScrollableCollection.OnSelectedItemChangedCommandProperty,
				new Binding ("BindingContext.DataContext.Report.CheckCompetencesSectionChangeCommand", source: Page));
			cell.SetBinding (PressableScrollableCollection.ItemsSourceProperty, new Binding ("Value.PossibleAnswers"));
			cell.SetValue (PressableScrollableCollection.DataTemplateProperty, new DataTemplate (CreateCompetenceAnswerView));
			return new ViewCell { View = cell };
		}
	}
}
