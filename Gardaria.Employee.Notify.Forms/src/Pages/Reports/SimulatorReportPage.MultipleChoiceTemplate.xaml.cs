/*
 * Builds the row template for multiple-choice report questions. Each row wraps a material
 * multiple-choice field whose options, selection, visibility, placeholder and selection title bind
 * to properties under "Value" of the row's binding context. Subtitle and counter text are fixed
 * strings resolved through the translation markup extension.
 */
using Gardaria.Employee.Forms.Controls.Material;
using Gardaria.Employee.Forms.Controls.Material.Base;
using Gardaria.Employee.Forms.Extensions;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
    public partial class SimulatorReportPage : BaseNotifyPage
    {
        #region Protected Methods

        protected DataTemplate AddDataTemplate()
        {
            // The factory runs once per created cell, so every cell gets its own field instance.
            return new DataTemplate(() =>
            {
                var multipleChoiceField = new MaterialMultipleChoiceField
                {
                    SubTitle = Translate("SimulatorReport_NoticesMaxSelect")
                };
                multipleChoiceField.SetValue(MaterialMultipleChoiceField.DisplayMemberPathProperty, "Title");
                // Limits the user to at most five selected answers.
                multipleChoiceField.SetValue(MaterialMultipleChoiceField.MaxSelectedItemsProperty, 5);
                multipleChoiceField.SetBinding(VisualElement.IsVisibleProperty, new Binding("Value.IsVisible"));
                multipleChoiceField.SetBinding(MaterialMultipleChoiceField.ItemsSourceProperty, new Binding("Value.PossibleAnswers"));
                // TwoWay writes the user's picks back into Value.SelectedAnswers.
                multipleChoiceField.SetBinding(MaterialMultipleChoiceField.SelectedItemsProperty, new Binding("Value.SelectedAnswers", BindingMode.TwoWay));
                multipleChoiceField.CounterText = Translate("Report_MultipleChoice_HelpText_OnlyEnglish");
                multipleChoiceField.SetBinding(BaseMaterialControl.PlaceholderProperty, new Binding("Value.Title"));
                multipleChoiceField.SetBinding(MaterialMultipleChoiceField.SelectionTitleProperty, new Binding("Value.SelectionTitle"));

                return new ViewCell
                {
                    View = multipleChoiceField
                };
            });
        }
        #endregion

        #region Private Methods

        private static string Translate(string key)
        {
            var translateExtension = new EmployeeTranslateExtension { Text = key };
            // Invokes the extension in code, with a null service provider, to resolve the key into
            // display text.
            return (string)((IMarkupExtension)translateExtension).ProvideValue(null);
        }
        #endregion
    }
}
