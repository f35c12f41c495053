/*
 * Builds in code the cell shown for each day in the flight selection view. The cell is a ViewCell
 * holding a shadowed outer frame, an inner styled frame and a vertical stack; the stack holds a
 * weekday label above a row with the day number and the month name. The bound item's IsSelected
 * and IsNormal values drive the look through data triggers and dynamic resources, so size, colors,
 * style and elevation follow those values with no extra code. LoadDataTemplate puts the tree
 * together, and CreateSelectedLabelTrigger supplies the selected-state look for each label.
 */
using Gardaria.Employee.Forms.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby.Views
{
    public partial class TravelsSelectFlightContentView : ContentView
    {
        private sealed partial class DaysItemTemplate
        {
            /// <summary>
            /// Each call creates a new cell, name scope, frames and triggers, so no control or
            /// trigger is shared between two cells.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var dayCell = new ViewCell();
                INameScope nameScope = new NameScope();
                // The scope is attached to the cell so the name registered for the day layout
                // further down belongs to this cell only.
                NameScope.SetNameScope(dayCell, nameScope);

                var dayShadowFrame = new ShadowFrame
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(1, 5),
                    CornerRadius = 3f,
                    HasShadow = false
                };
                dayShadowFrame.SetDynamicResource(Frame.OutlineColorProperty, "TabbTextMenuColor");
                dayShadowFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "TabbTextMenuColor");
                // Elevation tracks IsNormal, while the outline and background start from the
                // TabbTextMenuColor resource until a trigger below replaces them.
                dayShadowFrame.SetBinding(ShadowFrame.HasElevationProperty, new Binding("IsNormal"));

                // The trigger for the selected state enlarges the frame to 85 wide by 60 high and
                // paints both the background and the outline with the YellowGardaria resource.
                var selectedTrigger = new DataTrigger(typeof(Frame))
                {
                    Binding = new Binding("IsSelected"),
                    Value = "True"
                };
                selectedTrigger.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0) });
                selectedTrigger.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 60d });
                selectedTrigger.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 85d });
                selectedTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = new DynamicResource("YellowGardaria") });
                selectedTrigger.Setters.Add(new Setter { Property = Frame.OutlineColorProperty, Value = new DynamicResource("YellowGardaria") });
                dayShadowFrame.Triggers.Add(selectedTrigger);

                // The trigger for the unselected state shrinks the frame to 60 by 50 and makes the
                // background and outline transparent, so the TabbTextMenuColor values set above
                // show only while neither trigger applies.
                var notSelectedTrigger = new DataTrigger(typeof(Frame))
                {
                    Binding = new Binding("IsSelected"),
                    Value = "False"
                };
                notSelectedTrigger.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0) });
                notSelectedTrigger.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 50d });
                notSelectedTrigger.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 60d });
                notSelectedTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent });
                notSelectedTrigger.Setters.Add(new Setter { Property = Frame.OutlineColorProperty, Value = Color.Transparent });
                dayShadowFrame.Triggers.Add(notSelectedTrigger);

                var dayFrame = new Frame
                {
                    Padding = new Thickness(1),
                    CornerRadius = 3f,
                    HasShadow = false
                };
                // FrameDayUnavailable is the fallback style; the two triggers below swap in
                // FrameDayNormal while IsNormal matches and FrameDaySelected while IsSelected
                // matches, and the fallback returns when neither holds.
                dayFrame.SetDynamicResource(VisualElement.StyleProperty, "FrameDayUnavailable");

                var normalFrameTrigger = new DataTrigger(typeof(Frame))
                {
                    Binding = new Binding("IsNormal"),
                    Value = "True"
                };
                normalFrameTrigger.Setters.Add(new Setter { Property = VisualElement.StyleProperty, Value = new DynamicResource("FrameDayNormal") });
                dayFrame.Triggers.Add(normalFrameTrigger);

                var selectedFrameTrigger = new DataTrigger(typeof(Frame))
                {
                    Binding = new Binding("IsSelected"),
                    Value = "True"
                };
                selectedFrameTrigger.Setters.Add(new Setter { Property = VisualElement.StyleProperty, Value = new DynamicResource("FrameDaySelected") });
                dayFrame.Triggers.Add(selectedFrameTrigger);

                var selectDayLayout = new StackLayout
                {
                    Spacing = 0,
                    Margin = new Thickness(0),
                    Orientation = StackOrientation.Vertical,
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                // The layout is registered under this name in the cell's scope, and the same name
                // is copied to StyleId only when no StyleId is set yet.
                nameScope.RegisterName("SLayoutSelectDayHorizontal", selectDayLayout);
                if (selectDayLayout.StyleId == null)
                {
                    selectDayLayout.StyleId = "SLayoutSelectDayHorizontal";
                }

                var weekDayLabel = new ExLabel();
                weekDayLabel.SetBinding(Label.TextProperty, new Binding("WeekDay"));
                weekDayLabel.SetDynamicResource(VisualElement.StyleProperty, "textDaysStyle");
                // Each label gets its own trigger instance from the helper instead of sharing one.
                weekDayLabel.Triggers.Add(CreateSelectedLabelTrigger());
                selectDayLayout.Children.Add(weekDayLabel);

                var dateLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };

                var monthDayLabel = new ExLabel();
                monthDayLabel.SetBinding(Label.TextProperty, new Binding("MonthDay"));
                monthDayLabel.SetDynamicResource(VisualElement.StyleProperty, "textDaysStyleNum");
                monthDayLabel.Triggers.Add(CreateSelectedLabelTrigger());
                dateLayout.Children.Add(monthDayLabel);

                var monthNameLabel = new ExLabel();
                monthNameLabel.SetBinding(Label.TextProperty, new Binding("MonthName"));
                monthNameLabel.SetDynamicResource(VisualElement.StyleProperty, "textDaysStyle");
                monthNameLabel.Triggers.Add(CreateSelectedLabelTrigger());
                dateLayout.Children.Add(monthNameLabel);

                // The tree nests from outside to inside as cell, shadow frame, day frame, vertical
                // stack; the stack holds the weekday label and then the horizontal row.
                selectDayLayout.Children.Add(dateLayout);
                dayFrame.Content = selectDayLayout;
                dayShadowFrame.Content = dayFrame;
                dayCell.View = dayShadowFrame;
                return dayCell;
            }

            /// <summary>
            /// Only a true value is handled. When IsSelected turns false, the trigger's setters are
            /// undone and the label goes back to the color and size from its textDays style.
            /// </summary>
            private static DataTrigger CreateSelectedLabelTrigger()
            {
                var trigger = new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("IsSelected"),
                    Value = "True"
                };
                trigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("SectTitleColor") });
                // The font grows to 16 only while the item is selected; the unselected size comes
                // from the label's style resource.
                trigger.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 16d });
                return trigger;
            }
        }
    }
}
