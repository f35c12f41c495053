using System.Linq;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame.Base;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.FlightReport.SectionViews
{
    public partial class FacilitySectionView : ContentView
    {
        private sealed partial class QuestionTemplates
        {
            internal sealed class AnswerCellTemplate
            {
                internal object[] parentValues;

                internal object LoadDataTemplate()
                {
                    var frame = new PressableLabelFrame();
                    var viewCell = new ViewCell();
                    var nameScope = new NameScope();
                    NameScope.SetNameScope(viewCell, nameScope);
                    ((INameScope)nameScope).RegisterName("Frame", frame);
                    if (frame.StyleId == null)
                        frame.StyleId = "Frame";
                    frame.SetValue(PressableFrame.ButtonHeightProperty, 30);
                    frame.SetValue(PressableFrame.ButtonWidthProperty, 30);
                    frame.SetValue(PressableFrame.UnselectableProperty, true);
                    frame.SetBinding(PressableFrame.PressedProperty, new Binding("IsSelected", BindingMode.TwoWay));
                    frame.SetBinding(VisualElement.IsEnabledProperty, new Binding("BindingContext.CanEditFacility", source: FindReference("View", frame, viewCell)));
                    frame.SetBinding(PressableFrame.CommandProperty, new Binding("BindingContext.SelectedAnswerCommand", source: FindReference("CellQuestion", frame, viewCell)));
                    frame.SetBinding(PressableFrame.CommandParameterProperty, new Binding("."));
                    frame.SetValue(PressableFrame.EnabledBackgroundColorProperty, "#ffcc00");
                    frame.SetValue(PressableFrame.EnabledBorderColorProperty, "#ffcc00");
                    frame.SetValue(PressableFrame.EnabledTextColorProperty, "#ffffff");
                    frame.SetValue(PressableFrame.DisabledTextColorProperty, "#666666");
                    frame.SetValue(PressableFrame.DisabledBackgroundColorProperty, "#ffffff");
                    frame.SetValue(PressableFrame.DisabledBorderColorProperty, "#f4f4f4");
                    frame.SetBinding(PressableLabelFrame.TextProperty, new Binding("Title"));
                    frame.SetBinding(PressableFrame.ValueProperty, new Binding("Title"));
                    viewCell.View = frame;
                    return viewCell;
                }

                private object FindReference(string name, params object[] nearest)
                {
                    foreach (var candidate in nearest.Concat(parentValues ?? new object[0]))
                    {
                        if (candidate is BindableObject bindable && NameScope.GetNameScope(bindable)?.FindByName(name) is object found)
                            return found;
                    }
                    return null;
                }
            }

            internal sealed partial class QuestionCellTemplate
            {
                internal object[] parentValues;
                internal FacilitySectionView root;
            }
        }
    }
}
