/*
 * Builds the report page and, in code, the per-question row template for it. Each question item
 * becomes a ViewCell wrapping a pressable collection whose error id, title, validity, errors and
 * answers are bound to the item. The collection's own item template is loaded by a nested answer
 * template that receives the chain of enclosing template objects.
 */
using System;
using Gardaria.Employee.Forms.Controls.Base;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers.Base;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
    public partial class SimReportPage : BaseNotifyPage
    {
        public SimReportPage()
        {
            InitializeComponent();
        }

        private sealed class QuestionCellTemplate
        {
            /// <summary>
            /// Objects from the enclosing templates, nearest first; handed on to the answer
            /// template behind three new entries.
            /// </summary>
            internal object[] parentValues;
            internal SimReportPage root;

            internal object LoadDataTemplate()
            {
                var answersTemplate = new DataTemplate();
                var cell = new PressableScrollableCollection();
                var viewCell = new ViewCell();

                // Each loaded row gets its own name scope, so the name "Cell" repeats across rows
                // without clashing.
                var nameScope = new NameScope();
                NameScope.SetNameScope(viewCell, nameScope);
                ((INameScope)nameScope).RegisterName("Cell", cell);
                if (cell.StyleId == null)
                {
                    cell.StyleId = "Cell";
                }

                // For example, QuestionId 7 gives "Report_Sim_7_Error" and title "Age" shows as
                // "Age*".
                cell.SetBinding(PressableScrollableCollection.ErrorAutomationIdProperty,
                    new Binding("Value.QuestionId", stringFormat: "Report_Sim_{0}_Error"));
                cell.SetBinding(BasePressableContainer.TitleProperty,
                    new Binding("Value.QuestionTitle", stringFormat: "{0}*"));
                cell.SetValue(BasePressableContainer.OrientationProperty,
                    (PressableContainerOrientation?)PressableContainerOrientation.Vertical);
                // TwoWay writes the control's validation result and errors back to the bound item.
                cell.SetBinding(ValidatableControl.IsValidProperty, new Binding("IsValid", BindingMode.TwoWay));
                cell.SetBinding(ValidatableControl.ErrorsProperty, new Binding("Errors", BindingMode.TwoWay));
                cell.SetValue(BasePressableContainer.SpacingContentProperty, 10);
                cell.SetValue(View.MarginProperty, new Thickness(0d, 0d, 0d, 20d));
                cell.SetBinding(PressableScrollableCollection.ItemsSourceProperty, new Binding("Value.Answers"));

                var answerTemplate = new AnswerTemplate();
                // With two parent values, the array has length 5: answers template, cell, view
                // cell, then both parents.
                var values = new object[parentValues.Length + 3];
                Array.Copy(parentValues, 0, values, 3, parentValues.Length);
                values[0] = answersTemplate;
                values[1] = cell;
                values[2] = viewCell;
                answerTemplate.parentValues = values;
                answerTemplate.root = root;
                ((IDataTemplate)answersTemplate).LoadTemplate = answerTemplate.LoadDataTemplate;
                // Answer rows come from the nested loader set just above.
                cell.SetValue(PressableScrollableCollection.DataTemplateProperty, answersTemplate);

                viewCell.View = cell;
                return viewCell;
            }

            internal sealed partial class AnswerTemplate
            {
                internal object[] parentValues;
                internal SimReportPage root;
            }
        }
    }
}
