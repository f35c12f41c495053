/*
 * Builds the per-question row template for the facility section of a flight report, as code rather
 * than XAML. Each question item becomes a cell with a bullet, its title and a horizontal set of
 * possible answers that allows one selection. Below that sits a vertical list of sub-questions,
 * shown only while the item's IsSubQuestionVisible flag is true. Pressing an answer runs the
 * OnChangeCommand taken from the binding context of the parent of View.
 */
using Behaviors;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers.Base;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Models;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Forms.Extensions;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.FlightReport.SectionViews
{
    public partial class FacilitySectionView
    {
        /// <summary>
        /// The factory lambda runs once for each cell the list creates, so every row gets its own
        /// controls, behavior and nested answer and sub-question templates.
        /// </summary>
        private DataTemplate CreateQuestionTemplate()
        {
            return new DataTemplate(() =>
            {
                // A 6x6 grey dot drawn by CircleView; the circle size is set through its own
                // properties as well as the layout size requests.
                var bullet = new CircleView
                {
                    HeightRequest = 6,
                    WidthRequest = 6,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center
                };
                bullet.SetValue(CircleView.CircleHeightProperty, 6d);
                bullet.SetValue(CircleView.CircleWidthProperty, 6d);
                bullet.SetValue(CircleView.CircleColorProperty, Color.FromHex("#999999"));

                var title = new Label
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    FontSize = 16,
                    TextColor = Color.FromHex("#666666")
                };
                // Bindings without a source resolve against the question item that the list
                // assigns to the cell.
                title.SetBinding(Label.TextProperty, new Binding("Title"));

                // The answer strip stays at the end of the row with at least 93 units of width,
                // whatever the title's length.
                var cellQuestion = new PressableScrollableCollection
                {
                    StyleId = "CellQuestion",
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    MinimumWidthRequest = 93
                };
                cellQuestion.SetValue(BasePressableContainer.SpacingContentProperty, 33);
                // Scrolling is off, so every possible answer is laid out inline within the row.
                cellQuestion.SetValue(PressableScrollableCollection.IsScrollEnabledProperty, false);
                cellQuestion.SetBinding(PressableScrollableCollection.ItemsSourceProperty, new Binding("PossibleAnswers"));
                // Single selection means pressing one answer leaves at most one of them chosen.
                cellQuestion.SetValue(BasePressableContainer.SelectionModeProperty, BasePressableContainer.PressableContainerSelectionMode.Single);
                cellQuestion.SetValue(PressableScrollableCollection.DataTemplateProperty, CreatePossibleAnswerTemplate());

                var changeAction = new InvokeCommandAction();
                // The source is View, so the path is read from its parent's binding context rather
                // than from the question item, which has no such command path.
                changeAction.SetBinding(InvokeCommandAction.CommandProperty,
                    new Binding("Parent.BindingContext.OnChangeCommand", source: View));

                // EventHandlerBehavior listens for the collection's PressedChanged event by name
                // and runs each action in its Actions collection, here only changeAction.
                var pressedChangedBehavior = new EventHandlerBehavior();
                pressedChangedBehavior.SetValue(EventHandlerBehavior.EventNameProperty, "PressedChanged");
                ((BindableObjectCollection)pressedChangedBehavior.GetValue(BehaviorPropertiesBase.ActionsProperty)).Add(changeAction);
                cellQuestion.Behaviors.Add(pressedChangedBehavior);

                var questionRow = new StackLayout
                {
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal
                };
                questionRow.Children.Add(bullet);
                questionRow.Children.Add(title);
                questionRow.Children.Add(cellQuestion);

                // Sub-questions fill the width under the question row and use
                // CreateSubQuestionTemplate for each entry in the item's SubQuestions.
                var subQuestions = new PressableScrollableCollection
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                subQuestions.SetValue(PressableScrollableCollection.IsScrollEnabledProperty, false);
                // When IsSubQuestionVisible is false the sub-question list is hidden and takes no
                // space in the cell.
                subQuestions.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSubQuestionVisible"));
                subQuestions.SetBinding(PressableScrollableCollection.ItemsSourceProperty, new Binding("SubQuestions"));
                subQuestions.SetValue(BasePressableContainer.OrientationProperty, (PressableContainerOrientation?)PressableContainerOrientation.Vertical);
                subQuestions.SetValue(BasePressableContainer.SelectionModeProperty, BasePressableContainer.PressableContainerSelectionMode.Single);
                subQuestions.SetValue(PressableScrollableCollection.DataTemplateProperty, CreateSubQuestionTemplate());

                var content = new StackLayout
                {
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Spacing = 0,
                    Orientation = StackOrientation.Vertical
                };
                content.Children.Add(questionRow);
                content.Children.Add(subQuestions);

                // With zero spacing the question row and its sub-questions stack directly on top
                // of each other inside one ViewCell.
                return new ViewCell { View = content };
            });
        }
    }
}
