/*
 * Builds the list-cell templates that show qualifications on the line-check report page as
 * fixed-size, colored code buttons. CreatePage loads the XAML, assigns the reporting data context,
 * then builds the layouts. Both templates share one frame factory that binds each item's Code,
 * Color, IsSelected and Title; only the pressable variant also wires a page-level command that
 * receives the tapped item.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame.Base;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LineCheckReportPage : BaseNotifyPage
    {
        public override async void CreatePage()
        {
            // Awaiting an already-completed task continues synchronously, so the following steps
            // run in order before CreatePage returns.
            await Task.CompletedTask;
            InitializeComponent();
            AssignDataContext(nameof(VM.Notify.ReportingViewModel));
            CreateLayouts();
        }

        private DataTemplate CreatePressableQualificationTemplate()
        {
            return new DataTemplate(() =>
            {
                var cell = new ViewCell();
                var frame = CreateQualificationFrame();
                // The source is the page, so the path resolves from the page's binding context
                // rather than from the row item.
                frame.SetBinding(PressableFrame.CommandProperty, new Binding("BindingContext.DataContext.QualificationPressedCommand", source: this));
                // Binding to the cell's BindingContext passes the row's own qualification item to
                // the command.
                frame.SetBinding(PressableFrame.CommandParameterProperty, new Binding("BindingContext", source: cell));
                frame.SetValue(PressableLabelFrame.FontSizeProperty, 14);
                cell.View = frame;
                return cell;
            });
        }

        private DataTemplate CreateQualificationTemplate()
        {
            return new DataTemplate(() =>
            {
                var cell = new ViewCell();
                var frame = CreateQualificationFrame();
                frame.SetValue(PressableLabelFrame.FontSizeProperty, 14);
                cell.View = frame;
                return cell;
            });
        }

        private static PressableLabelFrame CreateQualificationFrame()
        {
            var frame = new PressableLabelFrame();
            frame.SetBinding(PressableLabelFrame.TextProperty, new Binding("Code", BindingMode.TwoWay));
            frame.SetValue(PressableFrame.ButtonWidthProperty, 48);
            frame.SetValue(PressableFrame.ButtonHeightProperty, 44);
            // Color drives the enabled background and both border colors, while the text colors
            // stay fixed.
            frame.SetBinding(PressableFrame.EnabledBackgroundColorProperty, new Binding("Color"));
            frame.SetValue(PressableFrame.EnabledTextColorProperty, "#FFFFFF");
            frame.SetBinding(PressableFrame.EnabledBorderColorProperty, new Binding("Color"));
            frame.SetValue(PressableFrame.DisabledTextColorProperty, "#666666");
            frame.SetBinding(PressableFrame.DisabledBorderColorProperty, new Binding("Color"));
            frame.SetValue(PressableFrame.DisabledBackgroundColorProperty, "#FFFFFF");
            frame.SetValue(PressableFrame.UnselectableProperty, true);
            // The two-way binding writes press state back to the item's IsSelected, so selection
            // lives on the data item.
            frame.SetBinding(PressableFrame.PressedProperty, new Binding("IsSelected", BindingMode.TwoWay));
            frame.SetValue(PressableFrame.BorderWidthProperty, 1);
            frame.SetValue(PressableFrame.CornerRadiusProperty, 5);
            frame.SetBinding(PressableFrame.ValueProperty, new Binding("Title", BindingMode.TwoWay));
            return frame;
        }
    }
}
