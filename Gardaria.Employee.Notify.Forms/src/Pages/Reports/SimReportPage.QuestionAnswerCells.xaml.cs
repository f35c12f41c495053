/*
 * Builds in code the list cells for a report page's questions. Each question cell is a vertical,
 * multiple-selection pressable collection showing the question title and its answers, and each
 * answer is a checkbox tied to the answer's selection flag. CreateQuestionTemplate wraps
 * CreateQuestionCell, which uses CreateAnswerCell as its item template.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Forms.Theme;
using Gardaria.Employee.Notify.BL.API;
using Gardaria.Employee.Notify.Entities.API.Content;
using Gardaria.Employee.Notify.Forms.Pages.Templates.Search;
using Gardaria.Employee.Notify.Entities.API.Reports;
using Gardaria.Employee.Forms.Controls.Common.PressableControls;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.@base;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers.Base;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Models;
using Gardaria.Employee.Forms.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimReportPage : BaseNotifyPage
    {
        public SimReportPage()
        {
            // Loads the page's XAML; it must run before any named XAML elements are used.
            InitializeComponent();
        }

        private DataTemplate CreateQuestionTemplate()
        {
            // The factory runs once per cell created, so each question gets its own collection
            // control.
            return new DataTemplate(CreateQuestionCell);
        }

        private object CreateQuestionCell()
        {
            var answers = new PressableScrollableCollection();
            answers.SetValue(Layout.PaddingProperty, new Thickness(22d, 6d, 11d, 6d));
            // Paths start with Value, so each list item must expose Value carrying Answers and
            // QuestionTitle.
            answers.SetBinding(PressableScrollableCollection.ItemsSourceProperty, new Binding("Value.Answers"));
            answers.SetValue(BasePressableContainer.TitleColorProperty, Color.FromHex("#666666"));
            answers.SetBinding(BasePressableContainer.TitleProperty, new Binding("Value.QuestionTitle"));
            answers.SetValue(BasePressableContainer.OrientationProperty, (PressableContainerOrientation?)PressableContainerOrientation.Vertical);
            answers.SetValue(BasePressableContainer.SelectionModeProperty, PresableSelectionModeEnum.Multiple);
            // Each answer item in the collection is built through CreateAnswerCell.
            answers.SetValue(PressableScrollableCollection.DataTemplateProperty, new DataTemplate(CreateAnswerCell));

            return new ViewCell { View = answers };
        }

        private object CreateAnswerCell()
        {
            var answer = new PressableCheckBox();
            answer.SetBinding(PressableCheckBox.CheckBoxTextProperty, new Binding("Title"));
            // The answer's Title serves as both the shown text and the pressable's value.
            answer.SetBinding(BasePressable.ValueProperty, new Binding("Title"));
            // Two-way binding writes a check or uncheck back to the answer's IsSelected, and
            // changes to IsSelected update the checkbox.
            answer.SetBinding(BasePressable.PressedProperty, new Binding("IsSelected", BindingMode.TwoWay));

            return new ViewCell { View = answer };
        }
    }
}
