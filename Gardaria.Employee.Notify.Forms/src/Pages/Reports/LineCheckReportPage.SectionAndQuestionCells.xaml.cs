/*
 * Builds the list cells for a line check report. A section cell is a collapsible header bound to
 * SectionName, and its body lists the section's Questions vertically. A question cell shows
 * QuestionTitle with a horizontal row of its Qualifications. Both builders return object, which
 * matches the factory shape a DataTemplate accepts. Bindings resolve against each cell's binding
 * context, so items must expose those property names.
 */
using Gardaria.Employee.Forms.Controls.Base;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers.Base;
using Gardaria.Employee.Forms.Controls.Layouts;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LineCheckReportPage : BaseNotifyPage
    {
        private object LoadSectionCell()
        {
            var questions = new PressableScrollableCollection
            {
                Margin = new Thickness(5),
                BackgroundColor = Color.White
            };
            questions.SetBinding(PressableScrollableCollection.ItemsSourceProperty, new Binding("Questions", BindingMode.TwoWay));
            questions.SetValue(BasePressableContainer.OrientationProperty, (PressableContainerOrientation?)PressableContainerOrientation.Vertical);
            // The template is looked up by key when the cell is built, so a missing resource fails
            // here rather than later.
            questions.DataTemplate = FindDataTemplate("QualificationsTemplate");

            var section = new LabelArrowExpandableContainer
            {
                BackgroundColor = Color.FromRgb(255, 255, 255)
            };
            section.SetBinding(LabelExpandableContainer.TitleTextProperty, new Binding("SectionName", BindingMode.TwoWay));
            section.SetValue(LabelExpandableContainer.TitleColorProperty, Color.FromHex("#717171"));
            section.SetValue(LabelExpandableContainer.TitleSizeProperty, 15d);
            section.SetValue(LabelExpandableContainer.TitleFontFamilyProperty, "Roboto-Medium");
            section.SetValue(BaseExpandableContainer.ContentMarginProperty, new Thickness(0, 8, 0, 0));
            section.SetValue(LabelExpandableContainer.HeaderHeightProperty, 35d);
            section.SetValue(BaseExpandableContainer.HeaderPaddingProperty, new Thickness(0));
            // Sections start collapsed, so the questions list set as content on the next line
            // stays hidden until the section is expanded.
            section.SetValue(BaseExpandableContainer.IsCollapsedProperty, true);
            section.SetValue(BaseExpandableContainer.ContentContainerProperty, questions);

            return new ViewCell { View = section };
        }

        private object LoadQuestionCell()
        {
            var cell = new PressableScrollableCollection
            {
                StyleId = "Cell",
                Margin = new Thickness(0, 0, 0, 10),
                Padding = new Thickness(0)
            };
            cell.SetBinding(BasePressableContainer.TitleProperty, new Binding("QuestionTitle", BindingMode.TwoWay));
            cell.SetValue(BasePressableContainer.TitleColorProperty, Color.FromHex("#666666"));
            cell.SetValue(BasePressableContainer.TitleFontSizeProperty, 12d);
            cell.SetValue(BasePressableContainer.OrientationProperty, (PressableContainerOrientation?)PressableContainerOrientation.Horizontal);
            cell.SetValue(BasePressableContainer.SpacingContentProperty, 10);
            cell.SetBinding(PressableScrollableCollection.ItemsSourceProperty, new Binding("Qualifications", BindingMode.TwoWay));
            // Each question cell gets its own template, which calls LoadQualificationCell whenever
            // it creates content.
            cell.SetValue(PressableScrollableCollection.DataTemplateProperty, new DataTemplate(LoadQualificationCell));

            return new ViewCell { View = cell };
        }

        private DataTemplate FindDataTemplate(string key)
        {
            // A key defined in the page's resources shadows the same key in the application
            // dictionary.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return (DataTemplate)value;
            }

            // The application indexer throws KeyNotFoundException if the key is absent, and either
            // cast throws InvalidCastException if the resource is not a DataTemplate.
            return (DataTemplate)Application.Current.Resources[key];
        }
    }
}
