/*
 * Builds, in code rather than XAML, the list cell the SIM report page uses for one group of
 * questions that share a minimum-required count. The cell binds to an item whose Value carries the
 * group data. A grey caption shows the count, but only on the first item of its group. Below it,
 * an expandable section is titled with the question title and holds a column-header row and a
 * vertical collection of question rows. The section reports its validity back to the bound item.
 */
using Gardaria.Employee.Forms.Controls.Base;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers.Base;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame;
using Gardaria.Employee.Forms.Controls.Layouts;
using Gardaria.Employee.Forms.Controls.Loading.Interfaces;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Forms.Extensions;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
    public partial class SimReportPage : BaseNotifyPage
    {
        private ILoadingView _loadingView;

        private static string Translate(string key)
        {
            // Resolves a translation key through the markup extension outside XAML by calling
            // ProvideValue with a null service provider, then casts the result to string.
            return (string)((IMarkupExtension)new EmployeeTranslateExtension { Text = key }).ProvideValue(null);
        }

        private ViewCell CreateMinRequiredGroupCell()
        {
            var cell = new ViewCell();
            var cellLayout = new StackLayout();

            var minRequiredLabel = new Label
            {
                TextColor = Color.FromHex("#4D4D4D"),
                FontSize = 13d,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontFamily = "Roboto-Medium",
                HeightRequest = 30d,
                BackgroundColor = Color.FromHex("#F3F3F3")
            };
            // The translated title serves as the format string, so MinRequired is inserted at its
            // {0} placeholder. For example, a format of "At least {0}" with MinRequired 3 shows
            // "At least 3".
            minRequiredLabel.SetBinding(Label.TextProperty, new Binding("Value.MinRequired", stringFormat: Translate("Report_Sim_MinRequired_Title")));
            // Only the group's first item shows this caption, so it acts as a group header above
            // the following items of the same group.
            minRequiredLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Value.IsFirstOfMinRequiredGroup"));
            cellLayout.Children.Add(minRequiredLabel);

            var opcFormSection = new LabelArrowExpandableContainer
            {
                StyleId = "OpcFormSection"
            };
            opcFormSection.SetBinding(LabelExpandableContainer.TitleTextProperty, new Binding("Value.QuestionTitle"));
            // The converter gets the image file name as its parameter and turns
            // IsMinRequiredMarked into the header's check image.
            opcFormSection.SetBinding(LabelExpandableContainer.TitleImageProperty, new Binding("Value.IsMinRequiredMarked", converter: new BoolToImageConverter(), converterParameter: "roundCheckBoxOkEnabled.svg"));
            // Binds to the container itself, so the check image shows in the header only while the
            // section is collapsed.
            opcFormSection.SetBinding(LabelExpandableContainer.TitleImageIsVisibleProperty, new Binding("IsCollapsed", source: opcFormSection));
            // These paths have no "Value." prefix, so IsValid and Errors belong to the bound item
            // itself. TwoWay lets the validity the container computes flow back to the item's
            // IsValid.
            opcFormSection.SetBinding(ValidatableControl.IsValidProperty, new Binding("IsValid", BindingMode.TwoWay));
            opcFormSection.SetBinding(ValidatableControl.ErrorsProperty, new Binding("Errors"));
            // The section starts collapsed, so the header image is visible from the start until
            // the user expands it.
            opcFormSection.SetValue(BaseExpandableContainer.IsCollapsedProperty, true);
            opcFormSection.SetValue(VisualElement.BackgroundColorProperty, Color.White);
            opcFormSection.SetValue(LabelExpandableContainer.TitleSizeProperty, 15d);
            opcFormSection.SetValue(LabelExpandableContainer.HeaderHeightProperty, 44d);
            opcFormSection.SetValue(LabelExpandableContainer.TitleColorProperty, Color.FromHex("#666666"));
            opcFormSection.SetValue(BaseExpandableContainer.HeaderPaddingProperty, new Thickness(11d, 0d, 11d, 0d));

            var sectionContent = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var headerRow = new FlexLayout
            {
                Direction = FlexDirection.Row,
                AlignContent = FlexAlignContent.Center,
                AlignItems = FlexAlignItems.Center
            };

            var spacer = new Grid();
            // The relative bases are 0.6 here and 0.2 for each label, which add up to 1. The
            // spacer takes 60% of the row, leaving two 20% columns for the checked and repeated
            // headers.
            FlexLayout.SetBasis(spacer, new FlexBasis(0.6f, true));
            headerRow.Children.Add(spacer);

            var checkedLabel = new Label
            {
                Text = Translate("Report_Sim_Checked_Title"),
                WidthRequest = 60d,
                HeightRequest = 15d,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.FromHex("#666666"),
                FontSize = 12d
            };
            FlexLayout.SetBasis(checkedLabel, new FlexBasis(0.2f, true));
            headerRow.Children.Add(checkedLabel);

            // Uses the Font property instead of FontSize and FontFamily, so this label gets the
            // system font at size 12.
            var repeatedLabel = new Label
            {
                Text = Translate("Report_Sim_RepeatedRequired_Title"),
                WidthRequest = 65d,
                HeightRequest = 30d,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.FromHex("#666666"),
                Font = Font.SystemFontOfSize(12d)
            };
            FlexLayout.SetBasis(repeatedLabel, new FlexBasis(0.2f, true));
            headerRow.Children.Add(repeatedLabel);

            sectionContent.Children.Add(headerRow);

            var questions = new PressableScrollableCollection();
            questions.SetBinding(PressableScrollableCollection.ItemsSourceProperty, new Binding("Value.Questions"));
            questions.SetValue(BasePressableContainer.OrientationProperty, (PressableContainerOrientation?)PressableContainerOrientation.Vertical);
            // Each entry in Value.Questions is rendered through a DataTemplate built by
            // CreateSimQuestionCell.
            questions.SetValue(PressableScrollableCollection.DataTemplateProperty, new DataTemplate(CreateSimQuestionCell));
            sectionContent.Children.Add(questions);

            // The content is assigned only after its header row and question collection have been
            // added.
            opcFormSection.SetValue(BaseExpandableContainer.ContentContainerProperty, sectionContent);
            cellLayout.Children.Add(opcFormSection);

            cell.View = cellLayout;
            return cell;
        }
    }
}
