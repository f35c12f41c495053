/*
 * Builds in code the two nested list templates for a line-check report page. Each question row is
 * a horizontal pressable collection whose items are small colored code buttons.
 * CreateQuestionTemplate binds a row to its question's title and Qualifications list, then hands
 * that row to CreateQualificationTemplate. Each button can then send the enclosing question as its
 * command parameter to the page view model's QualificationPressedCommand.
 */
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers.Base;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame.Base;
using Gardaria.Employee.Forms.Controls.Reporting;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Notify.MVVM.Models;
using Gardaria.Employee.Notify.MVVM.ViewModels.Reports;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewLineCheckReportPage : BaseNotifyPage
    {
        private DataTemplate CreateQuestionTemplate()
        {
            // The factory runs for every realized cell, so each row gets its own collection
            // instance and its own qualification template tied to it.
            return new DataTemplate(() =>
            {
                var questionCell = new PressableScrollableCollection
                {
                    StyleId = "Cell"
                };

                questionCell.SetBinding(BasePressableContainer.TitleProperty, new Binding("QuestionTitle", BindingMode.TwoWay));
                questionCell.SetValue(BasePressableContainer.TitleColorProperty, new Color(0.4, 0.4, 0.4, 1));
                questionCell.SetValue(BasePressableContainer.TitleFontSizeProperty, 12d);
                questionCell.SetValue(BasePressableContainer.OrientationProperty, PressableContainerOrientation.Horizontal);
                questionCell.SetValue(BasePressableContainer.SpacingContentProperty, 10);
                questionCell.SetValue(View.MarginProperty, new Thickness(0, 0, 0, 10));
                questionCell.SetValue(Layout.PaddingProperty, new Thickness(0));
                questionCell.SetBinding(PressableScrollableCollection.ItemsSourceProperty, new Binding("Qualifications", BindingMode.TwoWay));
                // The qualification template is created here, inside the factory, because it needs
                // this specific row; one shared template would have no row to reference.
                questionCell.SetValue(PressableScrollableCollection.DataTemplateProperty, CreateQualificationTemplate(questionCell));

                return new ViewCell { View = questionCell };
            });
        }

        private DataTemplate CreateQualificationTemplate(PressableScrollableCollection questionCell)
        {
            return new DataTemplate(() =>
            {
                var qualificationFrame = new PressableLabelFrame();

                // Code is the short label drawn on the button, while Title (bound below) is the
                // item's value.
                qualificationFrame.SetBinding(PressableLabelFrame.TextProperty, new Binding("Code", BindingMode.TwoWay));
                qualificationFrame.SetValue(PressableFrame.ButtonWidthProperty, 42);
                qualificationFrame.SetValue(PressableFrame.ButtonHeightProperty, 38);
                // The item's Color fills the enabled background and both border states; when
                // disabled, the button keeps that border but shows a white background and grey
                // text.
                qualificationFrame.SetBinding(PressableFrame.EnabledBackgroundColorProperty, new Binding("Color"));
                qualificationFrame.SetValue(PressableFrame.EnabledTextColorProperty, "#FFFFFF");
                qualificationFrame.SetBinding(PressableFrame.EnabledBorderColorProperty, new Binding("Color"));
                qualificationFrame.SetValue(PressableFrame.DisabledTextColorProperty, "#666666");
                qualificationFrame.SetBinding(PressableFrame.DisabledBorderColorProperty, new Binding("Color"));
                qualificationFrame.SetValue(PressableFrame.DisabledBackgroundColorProperty, "#FFFFFF");
                qualificationFrame.SetValue(PressableFrame.UnselectableProperty, true);
                // IsSelected is two-way, so pressing a button writes the pressed state back to the
                // qualification item.
                qualificationFrame.SetBinding(PressableFrame.PressedProperty, new Binding("IsSelected", BindingMode.TwoWay));
                qualificationFrame.SetValue(PressableFrame.BorderWidthProperty, 1);
                qualificationFrame.SetValue(PressableFrame.CornerRadiusProperty, 5);
                qualificationFrame.SetBinding(PressableFrame.ValueProperty, new Binding("Title", BindingMode.TwoWay));
                // The source is the page, not the cell, because the cell's own context is the
                // qualification item; the path reaches the command through the page's
                // BindingContext.
                qualificationFrame.SetBinding(PressableFrame.CommandProperty, new Binding("BindingContext.DataContext.QualificationPressedCommand", source: this));
                // The parameter is the row's context, the question, so the command receives the
                // question rather than the pressed qualification.
                qualificationFrame.SetBinding(PressableFrame.CommandParameterProperty, new Binding("BindingContext", source: questionCell));
                qualificationFrame.SetValue(PressableLabelFrame.FontSizeProperty, 14);

                return new ViewCell { View = qualificationFrame };
            });
        }
    }
}
