/*
 * Builds in code the row template for simulator questions. Each row is a pressable frame whose
 * text, colours and selected state come from the row item, while pressing it runs a command taken
 * from the page's own binding context. Bindings with no explicit source resolve against the item
 * the cell receives; those whose source is the cell or the page go through that object's
 * BindingContext instead.
 */
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame.Base;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Notify.Forms.Controls.Reporting.Sim;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
    /// <summary>
    /// Simulator Report Page XAML
    /// </summary>
    public partial class SimulatorReportPage : BaseNotifyPage
    {
        /// <summary>
        /// Construyed by default
        /// </summary>
        public SimulatorReportPage()
        {
            // Loads the page's XAML, which must happen before any element declared in it is used.
            InitializeComponent();
        }

        /// <summary>
        /// Creates the template of a simulator question cell
        /// </summary>
        private DataTemplate CreateSimQuestionTemplate()
        {
            // The factory runs each time the template is instantiated, so every row gets its own
            // cell and frame and no view is shared.
            return new DataTemplate(() =>
            {
                var cell = new ViewCell();
                var frame = new SimPressableLabelImageFrame();

                // Sourced from the cell, so the path reads the Value of the item bound to this
                // row.
                frame.SetBinding(SimPressableLabelImageFrame.ShowImageProperty, new Binding("BindingContext.Value.HasSubQuestions", BindingMode.TwoWay, source: cell));
                frame.SetBinding(PressableLabelFrame.TextProperty, new Binding("Title"));
                frame.SetBinding(Element.AutomationIdProperty, new Binding("AutomationId"));
                frame.SetValue(PressableFrame.ButtonWidthProperty, 44);
                // Sourced from the page rather than the row, so every row runs the same command
                // from the page's DataContext, with the row's Value as its parameter.
                frame.SetBinding(PressableFrame.CommandProperty, new Binding("BindingContext.DataContext.ShowSimQuestionsDialogCommand", source: this));
                frame.SetBinding(PressableFrame.CommandParameterProperty, new Binding("BindingContext.Value", source: cell));
                frame.SetValue(PressableFrame.ButtonHeightProperty, 34);
                frame.SetBinding(PressableFrame.EnabledBackgroundColorProperty, new Binding("Color"));
                frame.SetValue(PressableFrame.EnabledTextColorProperty, "#FFFFFF");
                frame.SetBinding(PressableFrame.EnabledBorderColorProperty, new Binding("Color"));
                frame.SetValue(PressableFrame.DisabledTextColorProperty, "#666666");
                frame.SetBinding(PressableFrame.DisabledBorderColorProperty, new Binding("Color"));
                frame.SetValue(PressableFrame.DisabledBackgroundColorProperty, "#FFFFFF");
                frame.SetValue(PressableFrame.UnselectableProperty, true);
                frame.SetValue(PressableFrame.BorderWidthProperty, 1);
                frame.SetValue(PressableFrame.CornerRadiusProperty, 5);
                frame.SetBinding(PressableFrame.ValueProperty, new Binding("Title"));
                // Two-way, so pressing the frame writes the new state back to the item's
                // IsSelected.
                frame.SetBinding(PressableFrame.PressedProperty, new Binding("IsSelected", BindingMode.TwoWay));
                frame.SetValue(PressableLabelFrame.FontSizeProperty, 13);

                cell.View = frame;
                return cell;
            });
        }
    }
}
