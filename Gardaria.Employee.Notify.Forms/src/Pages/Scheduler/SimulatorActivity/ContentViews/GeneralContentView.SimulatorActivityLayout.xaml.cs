/*
 * Builds in code a scrollable card showing a simulator activity, with every value bound by path
 * under "Activity" on the binding context. InitializeComponent registers three position templates
 * and a selector for the planning list, then stacks the header, schedule, address and syllabus
 * sections inside a rounded frame. Helpers build bold translated titles, optionally followed by a
 * bound value.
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
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.SimulatorActivity.ContentViews
{
    public partial class GeneralContentView : ContentView
    {
        private static readonly Color DefaultTextColor = Color.FromHex("#333333");

        /// <summary>
        /// Optional parts hide through IsVisible bindings. Location, device, info button and
        /// syllabus button hide when their string is empty or null. The address block and both
        /// separators hide when Facility.HasAddress is false.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            var firstElementTemplate = new DataTemplate(CreateFirstElementTemplate);
            var otherOnesTemplate = new DataTemplate(CreateOtherOnesTemplate);
            var lastElementTemplate = new DataTemplate(CreateLastElementTemplate);
            resources.Add("FirstElementTemplate", firstElementTemplate);
            resources.Add("OtherOnesTemplate", otherOnesTemplate);
            resources.Add("LastElementTemplate", lastElementTemplate);
            var dataTemplateSelector = new PositionSelector
            {
                FirstElementTemplate = firstElementTemplate,
                OtherOnesTemplate = otherOnesTemplate,
                LastElementTemplate = lastElementTemplate
            };
            resources.Add("DataTemplateSelector", dataTemplateSelector);
            Resources = resources;

            var headerStack = new StackLayout { Spacing = 0, Padding = new Thickness(8, 7, 8, 0) };
            headerStack.Children.Add(CreateTitledLabel("Scheduler_Event_Activity_Title", "Activity.Title"));

            var locationLabel = CreateTitledLabel("Scheduler_Event_Activity_Location", "Activity.Facility.Location");
            locationLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Activity.Facility.Location", converter: new StringNotEmptyOrNullToBoolConverter()));
            headerStack.Children.Add(locationLabel);

            var deviceLabel = CreateTitledLabel("Scheduler_Event_Activity_Plate", "Activity.Facility.Device");
            deviceLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Activity.Facility.Device", converter: new StringNotEmptyOrNullToBoolConverter()));
            headerStack.Children.Add(deviceLabel);

            var infoButton = new SvgImageButton
            {
                HeightRequest = 24,
                WidthRequest = 24,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 9, 9, 0)
            };
            infoButton.SetValue(SvgImageButton.SvgAssemblyProperty, ResourceAssembly.Notify);
            infoButton.SetValue(SvgImageButton.ImageFileProperty, "exclamacionInfo.svg");
            infoButton.SetBinding(Button.CommandProperty, "OpenInfoCommand");
            infoButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("Activity.InfoLink", converter: new StringNotEmptyOrNullToBoolConverter()));

            var headerGrid = new Grid();
            headerGrid.Children.Add(headerStack);
            headerGrid.Children.Add(infoButton);

            var scheduleStack = new StackLayout { Padding = new Thickness(8), Margin = new Thickness(0, 0, 0, 15) };
            scheduleStack.Children.Add(CreateTitledLabel("Scheduler_Event_Activity_Start", "Activity.BeginActivity", "{0:dd/MM/yyyy (HH:mm \\h) UTC}"));
            scheduleStack.Children.Add(CreateTitledLabel("Scheduler_Event_Activity_End", "Activity.EndActivity", "{0:dd/MM/yyyy (HH:mm \\h) UTC}"));
            scheduleStack.Children.Add(CreateTitleLabel("Scheduler_Event_Activity_Planning"));

            var planifications = new PressableScrollableCollection
            {
                Margin = new Thickness(0, 0, 0, 0),
                DataTemplate = dataTemplateSelector
            };
            planifications.SetBinding(PressableScrollableCollection.ItemsSourceProperty, "Activity.Planifications");
            planifications.SetValue(BasePressableContainer.SpacingContentProperty, 0);
            planifications.SetValue(BasePressableContainer.OrientationProperty, (PressableContainerOrientation?)PressableContainerOrientation.Vertical);
            planifications.SetValue(PressableScrollableCollection.StackSpacingProperty, 0d);
            scheduleStack.Children.Add(planifications);

            var addressSeparator = new DashedLine();
            addressSeparator.SetBinding(VisualElement.IsVisibleProperty, "Activity.Facility.HasAddress");

            var addressStack = new StackLayout { Spacing = 0, Padding = new Thickness(8) };
            addressStack.SetBinding(VisualElement.IsVisibleProperty, "Activity.Facility.HasAddress");
            addressStack.Children.Add(CreateTitleLabel("Scheduler_Event_Activity_Address"));
            addressStack.Children.Add(CreateAddressLabel("Activity.Facility.Address1"));
            addressStack.Children.Add(CreateAddressLabel("Activity.Facility.Address2"));
            addressStack.Children.Add(CreateAddressLabel("Activity.Facility.Address3"));

            var bottomSeparator = new DashedLine();
            bottomSeparator.SetBinding(VisualElement.IsVisibleProperty, "Activity.Facility.HasAddress");

            var syllabusButton = new Button
            {
                Text = Translate("Scheduler_Simulator_Event_Activity_Link_Title"),
                FontSize = 15,
                TextColor = Color.FromHex("#4D4D4D"),
                BorderColor = Color.FromHex("#DDDDDD"),
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BorderWidth = 1,
                HeightRequest = 36,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(8, 13, 8, 13)
            };
            syllabusButton.SetBinding(Button.CommandProperty, "OpenSyllabusCommand");
            syllabusButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("Activity.SyllabusLink", converter: new StringNotEmptyOrNullToBoolConverter()));

            var mainStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                Spacing = 0
            };
            mainStack.Children.Add(headerGrid);
            mainStack.Children.Add(new DashedLine { Margin = new Thickness(0, 10, 0, 0) });
            mainStack.Children.Add(scheduleStack);
            mainStack.Children.Add(addressSeparator);
            mainStack.Children.Add(addressStack);
            mainStack.Children.Add(bottomSeparator);
            mainStack.Children.Add(syllabusButton);

            var frame = new Frame
            {
                IsClippedToBounds = true,
                CornerRadius = 5,
                HasShadow = false,
                BackgroundColor = Color.FromHex("#F3F3F3"),
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(13, 0, 13, 0),
                Padding = new Thickness(0),
                Content = mainStack
            };

            Content = new ScrollView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = frame
            };
        }

        private static string Translate(string key)
        {
            // ProvideValue is called directly with a null service provider, and the result is cast
            // to string.
            return (string)((IMarkupExtension)new NotifyTranslateExtension { Text = key }).ProvideValue(null);
        }

        private static Span CreateTitleSpan(string titleKey)
        {
            return new Span
            {
                Text = Translate(titleKey),
                FontAttributes = FontAttributes.Bold,
                TextColor = DefaultTextColor,
                FontSize = 13
            };
        }

        private static Label CreateTitleLabel(string titleKey)
        {
            var formattedText = new FormattedString();
            formattedText.Spans.Add(CreateTitleSpan(titleKey));
            return new Label { FormattedText = formattedText };
        }

        private static Label CreateTitledLabel(string titleKey, string valuePath, string stringFormat = null)
        {
            var formattedText = new FormattedString();
            formattedText.Spans.Add(CreateTitleSpan(titleKey));
            // A single-space span keeps the bold title apart from the bound value.
            formattedText.Spans.Add(new Span { Text = " " });
            var valueSpan = new Span { TextColor = DefaultTextColor, FontSize = 13 };
            // The optional stringFormat shapes the bound value, as with the start and end dates.
            valueSpan.SetBinding(Span.TextProperty, new Binding(valuePath, stringFormat: stringFormat));
            formattedText.Spans.Add(valueSpan);
            return new Label { LineBreakMode = LineBreakMode.WordWrap, FormattedText = formattedText };
        }

        private static Label CreateAddressLabel(string addressPath)
        {
            var label = new Label { LineHeight = 1.3, TextColor = DefaultTextColor, FontSize = 13 };
            label.SetBinding(Label.TextProperty, addressPath);
            // Each address line's visibility follows its own bound value through
            // NullToBoolConverter.
            label.SetBinding(VisualElement.IsVisibleProperty, new Binding(addressPath, converter: new NullToBoolConverter()));
            return label;
        }
    }
}
