/*
 * Builds the ground-activity detail view in code: a scrolled, rounded frame with a header (title,
 * location, info button), a dashed line, start and end dates and a planning list, all bound to
 * Activity of the binding context. The planning list shows Activity.Planifications through a
 * selector holding three step templates.
 */
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers.Base;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Notify.Forms.DataTemplateSelectors;
using Gardaria.Employee.Notify.Forms.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.GroundActivity.ContentViews
{
    public partial class GeneralContentView : ContentView
    {
        /// <summary>
        /// Escaped backslash makes "\h" a literal h in the output; a start value would show as
        /// "05/03/2024 (14:30 h) UTC".
        /// </summary>
        private const string DateFormat = "{0:dd/MM/yyyy (HH:mm \\h) UTC}";

        /// <summary>
        /// Each template is added to Resources before the selector reads it back by key, and the
        /// selector is added before the list reads it, because the dictionary indexer throws on a
        /// missing key.
        /// </summary>
        private void InitializeComponent()
        {
            var textColor = Color.FromHex("#333333");

            var firstElementTemplate = new DataTemplate();
            var otherOnesTemplate = new DataTemplate();
            var lastElementTemplate = new DataTemplate();
            var positionSelector = new PositionSelector();
            var resources = new ResourceDictionary();

            Resources = resources;

            ((IDataTemplate)firstElementTemplate).LoadTemplate = new FirstStepTemplate
            {
                parentValues = new object[] { firstElementTemplate, resources, this },
                root = this
            }.LoadDataTemplate;
            resources.Add("FirstElementTemplate", firstElementTemplate);

            ((IDataTemplate)otherOnesTemplate).LoadTemplate = new OtherStepsTemplate
            {
                parentValues = new object[] { otherOnesTemplate, resources, this },
                root = this
            }.LoadDataTemplate;
            resources.Add("OtherOnesTemplate", otherOnesTemplate);

            ((IDataTemplate)lastElementTemplate).LoadTemplate = new LastStepTemplate
            {
                parentValues = new object[] { lastElementTemplate, resources, this },
                root = this
            }.LoadDataTemplate;
            resources.Add("LastElementTemplate", lastElementTemplate);

            positionSelector.FirstElementTemplate = (DataTemplate)resources["FirstElementTemplate"];
            positionSelector.OtherOnesTemplate = (DataTemplate)resources["OtherOnesTemplate"];
            positionSelector.LastElementTemplate = (DataTemplate)resources["LastElementTemplate"];
            resources.Add("DataTemplateSelector", positionSelector);

            var scrollView = new ScrollView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var frame = new Frame
            {
                IsClippedToBounds = true,
                CornerRadius = 5f,
                HasShadow = false,
                BackgroundColor = Color.FromHex("#F3F3F3"),
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(13, 0, 13, 0),
                Padding = new Thickness(0)
            };

            var contentLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                Spacing = 0
            };

            var headerLayout = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(8, 7, 8, 0)
            };

            var titleLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
            var titleValueSpan = new Span { TextColor = textColor, FontSize = 13 };
            titleValueSpan.SetBinding(Span.TextProperty, new Binding("Activity.Title"));
            var titleText = new FormattedString();
            titleText.Spans.Add(new Span
            {
                Text = Translate("Scheduler_Event_Activity_Title"),
                FontAttributes = FontAttributes.Bold,
                TextColor = textColor,
                FontSize = 13
            });
            titleText.Spans.Add(new Span { Text = " " });
            titleText.Spans.Add(titleValueSpan);
            titleLabel.FormattedText = titleText;
            headerLayout.Children.Add(titleLabel);

            var locationLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
            locationLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("Activity.Facility.Location", converter: new StringNotEmptyOrNullToBoolConverter()));
            var locationValueSpan = new Span { TextColor = textColor, FontSize = 13 };
            locationValueSpan.SetBinding(Span.TextProperty, new Binding("Activity.Facility.Location"));
            var locationText = new FormattedString();
            locationText.Spans.Add(new Span
            {
                Text = Translate("Scheduler_Event_Activity_Location"),
                FontAttributes = FontAttributes.Bold,
                TextColor = textColor,
                FontSize = 13
            });
            locationText.Spans.Add(new Span { Text = " " });
            locationText.Spans.Add(locationValueSpan);
            locationLabel.FormattedText = locationText;
            headerLayout.Children.Add(locationLabel);

            var headerGrid = new Grid();
            headerGrid.Children.Add(headerLayout);

            var infoButton = new SvgImageButton();
            infoButton.SetValue(SvgImageButton.SvgAssemblyProperty, ResourceAssembly.Forms);
            infoButton.SetValue(SvgImageButton.ImageFileProperty, "exclamacionInfo.svg");
            infoButton.HeightRequest = 24;
            infoButton.WidthRequest = 24;
            infoButton.VerticalOptions = LayoutOptions.Start;
            infoButton.HorizontalOptions = LayoutOptions.End;
            infoButton.Margin = new Thickness(0, 9, 9, 0);
            infoButton.SetBinding(Button.CommandProperty, new Binding("OpenInfoCommand"));
            infoButton.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("Activity.InfoLink", converter: new StringNotEmptyOrNullToBoolConverter()));
            headerGrid.Children.Add(infoButton);

            contentLayout.Children.Add(headerGrid);
            contentLayout.Children.Add(new DashedLine { Margin = new Thickness(0, 10, 0, 0) });

            var detailLayout = new StackLayout
            {
                Padding = new Thickness(8),
                Margin = new Thickness(0, 0, 0, 15)
            };

            var startLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
            var startValueSpan = new Span { TextColor = textColor, FontSize = 13 };
            startValueSpan.SetBinding(Span.TextProperty, new Binding("Activity.BeginActivity", stringFormat: DateFormat));
            var startText = new FormattedString();
            startText.Spans.Add(new Span
            {
                Text = Translate("Scheduler_Event_Activity_Start"),
                FontAttributes = FontAttributes.Bold,
                TextColor = textColor,
                FontSize = 13
            });
            startText.Spans.Add(new Span { Text = " " });
            startText.Spans.Add(startValueSpan);
            startLabel.FormattedText = startText;
            detailLayout.Children.Add(startLabel);

            var endLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
            var endValueSpan = new Span { TextColor = textColor, FontSize = 13 };
            endValueSpan.SetBinding(Span.TextProperty, new Binding("Activity.EndActivity", stringFormat: DateFormat));
            var endText = new FormattedString();
            endText.Spans.Add(new Span
            {
                Text = Translate("Scheduler_Event_Activity_End"),
                FontAttributes = FontAttributes.Bold,
                TextColor = textColor,
                FontSize = 13
            });
            endText.Spans.Add(new Span { Text = " " });
            endText.Spans.Add(endValueSpan);
            endLabel.FormattedText = endText;
            detailLayout.Children.Add(endLabel);

            var planningLabel = new Label();
            var planningText = new FormattedString();
            planningText.Spans.Add(new Span
            {
                Text = Translate("Scheduler_Event_Activity_Planning"),
                FontAttributes = FontAttributes.Bold,
                TextColor = textColor,
                FontSize = 13
            });
            planningLabel.FormattedText = planningText;
            detailLayout.Children.Add(planningLabel);

            var planningCollection = new PressableScrollableCollection();
            planningCollection.SetBinding(PressableScrollableCollection.ItemsSourceProperty, new Binding("Activity.Planifications"));
            planningCollection.SetValue(BasePressableContainer.SpacingContentProperty, 0);
            planningCollection.SetValue(BasePressableContainer.OrientationProperty, PressableContainerOrientation.Vertical);
            planningCollection.Margin = new Thickness(0, 0, 0, 0);
            planningCollection.DataTemplate = (DataTemplate)resources["DataTemplateSelector"];
            planningCollection.SetValue(PressableScrollableCollection.StackSpacingProperty, 0d);
            detailLayout.Children.Add(planningCollection);

            contentLayout.Children.Add(detailLayout);
            frame.Content = contentLayout;
            scrollView.Content = frame;
            Content = scrollView;
        }

        /// <summary>
        /// Resolves a translation key through the markup extension outside XAML, passing no service
        /// provider.
        /// </summary>
        private static string Translate(string key)
        {
            return (string)((IMarkupExtension)new NotifyTranslateExtension { Text = key }).ProvideValue(null);
        }
    }
}
