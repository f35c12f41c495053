/*
 * Builds row templates for the simulator report page's lists, each row a pressable label frame
 * wrapped in a ViewCell. Both templates bind a row's automation id and text to the item's
 * AutomationId and Title, and tie the frame's pressed state two-way to the item's IsSelected. The
 * session-type template also binds each row's enabled state to the page's selected pilot.
 */
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame.Base;
using Gardaria.Employee.MVVM.Extensions;
using Gardaria.Employee.Notify.Entities.ReportProblem.Reports.Linecheck;
using Gardaria.Employee.Notify.Forms.Converters.Reports.Simulator;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Reports.Sim;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimReportPage : BaseNotifyPage
    {
        public SimReportPage()
        {
            // Loads the XAML half of this partial page class.
            InitializeComponent();
        }

        private DataTemplate CreateSessionTypeItemTemplate()
        {
            // The factory runs per created cell, so each row gets its own frame, and the converter
            // parameter below refers to that row's frame.
            return new DataTemplate(() =>
            {
                var sessionTypeFrame = new PressableLabelFrame();
                sessionTypeFrame.SetBinding(Element.AutomationIdProperty, new Binding("AutomationId"));
                sessionTypeFrame.SetBinding(PressableLabelFrame.TextProperty, new Binding("Title"));
                sessionTypeFrame.SetValue(PressableFrame.ButtonHeightProperty, 44);
                sessionTypeFrame.SetValue(PressableFrame.UnselectableProperty, true);
                // Source is the page rather than the row item, so the path starts at the page's
                // BindingContext. The converter receives the frame itself as parameter, so it can
                // consider that row when computing IsEnabled.
                sessionTypeFrame.SetBinding(VisualElement.IsEnabledProperty,
                    new Binding("BindingContext.DataContext.SelectedPilot.Value",
                        converter: new SessionTypeEnabledConverter(),
                        converterParameter: sessionTypeFrame,
                        source: this));
                sessionTypeFrame.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
                sessionTypeFrame.SetValue(PressableFrame.EnabledTextColorProperty, "#FFFFFF");
                sessionTypeFrame.SetValue(PressableFrame.DisabledTextColorProperty, "#666666");
                sessionTypeFrame.SetValue(PressableFrame.DisabledBackgroundColorProperty, "#f4f4f4");
                sessionTypeFrame.SetValue(PressableFrame.BorderWidthProperty, 1);
                sessionTypeFrame.SetValue(PressableFrame.CornerRadiusProperty, 5);
                // Value is bound to Title too, so the frame's value is the same string as its
                // displayed text.
                sessionTypeFrame.SetBinding(PressableFrame.ValueProperty, new Binding("Title"));
                // TwoWay: a press writes back to the item's IsSelected, and a change to IsSelected
                // from the item updates the frame's pressed state.
                sessionTypeFrame.SetBinding(PressableFrame.PressedProperty, new Binding("IsSelected", BindingMode.TwoWay));
                sessionTypeFrame.SetValue(PressableLabelFrame.FontSizeProperty, 13);

                // The frame is wrapped in a ViewCell because a DataTemplate for list rows must
                // produce a cell.
                return new ViewCell { View = sessionTypeFrame };
            });
        }

        private DataTemplate CreateSelectableItemTemplate()
        {
            // Same settings as the session-type template but with no IsEnabled binding, so these
            // rows' enabled state does not follow the selected pilot.
            return new DataTemplate(() =>
            {
                var itemFrame = new PressableLabelFrame();
                itemFrame.SetBinding(Element.AutomationIdProperty, new Binding("AutomationId"));
                itemFrame.SetBinding(PressableLabelFrame.TextProperty, new Binding("Title"));
                itemFrame.SetValue(PressableFrame.ButtonHeightProperty, 44);
                itemFrame.SetValue(PressableFrame.UnselectableProperty, true);
                itemFrame.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
                itemFrame.SetValue(PressableFrame.EnabledTextColorProperty, "#FFFFFF");
                itemFrame.SetValue(PressableFrame.DisabledTextColorProperty, "#666666");
                itemFrame.SetValue(PressableFrame.DisabledBackgroundColorProperty, "#f4f4f4");
                itemFrame.SetValue(PressableFrame.BorderWidthProperty, 1);
                itemFrame.SetValue(PressableFrame.CornerRadiusProperty, 5);
                itemFrame.SetBinding(PressableFrame.ValueProperty, new Binding("Title"));
                // As in the session-type rows, pressing and IsSelected stay linked in both
                // directions.
                itemFrame.SetBinding(PressableFrame.PressedProperty, new Binding("IsSelected", BindingMode.TwoWay));
                itemFrame.SetValue(PressableLabelFrame.FontSizeProperty, 13);

                return new ViewCell { View = itemFrame };
            });
        }
    }
}
