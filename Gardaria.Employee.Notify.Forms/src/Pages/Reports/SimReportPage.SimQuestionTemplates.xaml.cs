/*
 * Builds, in code, the cell templates for the SIM report's question list. Each question cell
 * places the question title next to a horizontal row of answer buttons that allows one selection,
 * filled from the question's Answers and drawn with the answer template. Each answer button shows
 * the first letter of its Title and keeps its pressed state in sync with the answer's IsSelected.
 * A press runs a command found through the page's binding context, with OpcFormSection's binding
 * context as the parameter.
 */
namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
  using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers;
  using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers.Base;
  using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame;
  using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame.Base;
  using Gardaria.Employee.Forms.Controls.Common.PressableControls.Models;
  using Gardaria.Employee.Forms.Converters;
  using Gardaria.Employee.Forms.Enums;
  using Gardaria.Employee.Notify.Forms.Pages.Base;
  using Xamarin.Forms;

  public partial class SimReportPage : BaseNotifyPage
  {
      /// <summary>
      /// Cells bind to an item that exposes a Value property, so the question paths start with
      /// "Value.". DataTemplate runs the lambda once for each cell it creates, so every cell gets
      /// its own set of controls.
      /// </summary>
      private DataTemplate CreateSimQuestionTemplate()
      {
          return new DataTemplate(() =>
          {
              var questionLabel = new Label
              {
                  TextColor = Color.FromHex("#666666"),
                  LineBreakMode = LineBreakMode.WordWrap,
                  VerticalOptions = LayoutOptions.CenterAndExpand,
                  VerticalTextAlignment = TextAlignment.Center
              };
              // The string format adds a bullet before the title, so a title of "Noise" shows as
              // "• Noise".
              questionLabel.SetBinding(Label.TextProperty, new Binding("Value.QuestionTitle", stringFormat: "• {0}"));

              var questionStack = new StackLayout
              {
                  Padding = new Thickness(10, 0, 0, 15)
              };
              // This relative basis of 0.6 and the 0.4 basis on the answers split the row width
              // 60/40 between the question text and its answers.
              FlexLayout.SetBasis(questionStack, new FlexBasis(0.6f, true));
              questionStack.Children.Add(questionLabel);

              var answersCollection = new PressableScrollableCollection();
              FlexLayout.SetBasis(answersCollection, new FlexBasis(0.4f, true));
              answersCollection.SetBinding(PressableScrollableCollection.ItemsSourceProperty, new Binding("Value.Answers"));
              answersCollection.SetValue(BasePressableContainer.OrientationProperty, PressableContainerOrientation.Horizontal);
              answersCollection.SetValue(BasePressableContainer.SelectionModeProperty, PresableSelectionModeEnum.Single);
              answersCollection.SetValue(View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand);
              // Each question cell built here creates a new answer template.
              answersCollection.SetValue(PressableScrollableCollection.DataTemplateProperty, CreateSimAnswerTemplate());

              var questionLayout = new FlexLayout
              {
                  Padding = new Thickness(10, 0, 0, 0)
              };
              questionLayout.Children.Add(questionStack);
              questionLayout.Children.Add(answersCollection);

              return new ViewCell { View = questionLayout };
          });
      }

      private DataTemplate CreateSimAnswerTemplate()
      {
          return new DataTemplate(() =>
          {
              var answerFrame = new PressableLabelFrame();
              // Both the text and Value bind to Title. Only the visible text passes through the
              // converter, while Value holds the full title.
              answerFrame.SetBinding(PressableLabelFrame.TextProperty, new Binding("Title", converter: new StringToFirstLetterConverter()));
              answerFrame.SetValue(PressableFrame.ButtonHeightProperty, 30);
              answerFrame.SetValue(VisualElement.WidthRequestProperty, 30d);
              answerFrame.SetValue(VisualElement.HeightRequestProperty, 30d);
              answerFrame.SetValue(PressableFrame.EnabledTextColorProperty, "#ffffff");
              answerFrame.SetValue(PressableFrame.DisabledTextColorProperty, "#666666");
              answerFrame.SetValue(PressableFrame.DisabledBackgroundColorProperty, "#ffffff");
              answerFrame.SetValue(PressableFrame.EnabledBackgroundColorProperty, "ffcc00");
              answerFrame.SetValue(PressableFrame.EnabledBorderColorProperty, "ffcc00");
              answerFrame.SetBinding(PressableFrame.ValueProperty, new Binding("Title"));
              // The TwoWay binding writes presses back into the answer's IsSelected, so the
              // selection is stored in the item data.
              answerFrame.SetBinding(PressableFrame.PressedProperty, new Binding("IsSelected", BindingMode.TwoWay));
              answerFrame.SetValue(PressableFrame.CornerRadiusProperty, 5);
              answerFrame.SetValue(PressableLabelFrame.FontSizeProperty, 13);
              answerFrame.SetValue(View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand);
              // The binding source is the page itself. The command is therefore looked up on the
              // page's BindingContext.DataContext, not on the answer item that the cell is bound
              // to.
              answerFrame.SetBinding(PressableFrame.CommandProperty, new Binding("BindingContext.DataContext.OpcFormsPressedCommand", source: this));
              answerFrame.SetBinding(PressableFrame.CommandParameterProperty, new Binding("BindingContext", source: OpcFormSection));

              return new ViewCell { View = answerFrame };
          });
      }
  }
}
