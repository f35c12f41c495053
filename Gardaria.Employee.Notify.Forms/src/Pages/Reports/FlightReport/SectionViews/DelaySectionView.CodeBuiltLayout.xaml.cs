/*
 * Builds the flight report's delay section entirely in code: a collapsible SectionContainer whose
 * header shows the delay status and the crew check-in, and whose body stacks a can't-edit notice,
 * a Yes/No delay question, a pending-time notice, the scheduled and actual departure times, the
 * delay rows, add and remove buttons and a comment field. Almost every binding is relative, so it
 * resolves against the binding context this view inherits, and view-model flags switch each part
 * on and off. The static helpers are only called while InitializeComponent builds the tree.
 */
namespace Gardaria.Employee.Notify.Forms.Pages.Reports.FlightReport.SectionViews
{
    using Behaviors;
    using Gardaria.Employee.Forms.Controls;
    using Gardaria.Employee.Forms.Controls.Base;
    using Gardaria.Employee.Forms.Controls.Common;
    using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers;
    using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers.Base;
    using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame;
    using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame.Base;
    using Gardaria.Employee.Forms.Controls.Common.PressableControls.Models;
    using Gardaria.Employee.Forms.Controls.Layouts;
    using Gardaria.Employee.Forms.Controls.Material;
    using Gardaria.Employee.Forms.Controls.Material.Base;
    using Gardaria.Employee.Forms.Controls.Material.Enums;
    using Gardaria.Employee.Forms.Converters;
    using Gardaria.Employee.Forms.Enums;
    using Gardaria.Employee.Forms.Extensions;
    using Gardaria.Employee.Notify.Forms.Converters.Reports.FlightReport.Delay;
    using Gardaria.Employee.Notify.Forms.Styles;
    using Gardaria.Employee.Notify.Resources;
    using Xamarin.Forms;

    public partial class DelaySectionView : ContentView
    {
        private DelaySectionView View;
        private SectionContainer SectionContainer;
        /// <summary>
        /// Holds the Yes/No delay question, a PressableScrollableContainer with fixed answers; the
        /// field of the same name in FacilitySectionView holds a collection instead.
        /// </summary>
        private PressableScrollableContainer SectionQuestionDeparture;
        /// <summary>
        /// Holds the list of delay rows, bound to Delays and drawn with the same template stored
        /// under SectionTemplateKey.
        /// </summary>
        private PressableScrollableCollection Collection;

        /// <summary>
        /// Resources must be assigned before the can't-edit frame is built, because that frame
        /// looks up "BoolInverterConverter" through Resources, and it can only come from the merged
        /// GenericReportStyle. The fields assigned at the end expose the container, the delay
        /// question and the delay collection to the rest of the class.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            resources.MergedWith = typeof(GenericReportStyle);

            // The row template of one delay, from CreateDelayTemplate.
            var sectionTemplate = CreateDelayTemplate();
            resources.Add("SectionTemplateKey", sectionTemplate);
            Resources = resources;

            var sectionContainer = new SectionContainer
            {
                Margin = new Thickness(0, 15, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = Color.White
            };
            sectionContainer.SetValue(BaseExpandableContainer.ContentPaddingProperty, new Thickness(15, 8, 15, 30));
            sectionContainer.SetValue(BaseExpandableContainer.BorderColorProperty, Color.FromHex("#CCCCCC"));
            sectionContainer.SetValue(BaseExpandableContainer.IsHeaderSeparatorVisibleProperty, true);
            sectionContainer.SetValue(BaseExpandableContainer.HeaderPaddingProperty, new Thickness(15, 0, 15, 0));
            sectionContainer.SetValue(SectionContainer.HeaderHeightProperty, 48d);
            sectionContainer.SetValue(SectionContainer.TitleSizeProperty, 16d);
            sectionContainer.SetValue(SectionContainer.TitleFontAttributeProperty, FontAttributes.None);
            sectionContainer.SetBinding(BaseExpandableContainer.IsCollapsedProperty, new Binding("IsCollapsed", BindingMode.TwoWay));
            sectionContainer.SetValue(SectionContainer.TitleColorProperty, Color.FromHex("#4D4D4D"));
            sectionContainer.SetValue(SectionContainer.HeaderLeftImageIsVisibleProperty, true);
            sectionContainer.SetValue(SectionContainer.HeaderLeftImageProperty, "flight_delay.svg");

            var statusCircle = new CircleView
            {
                HeightRequest = 10,
                WidthRequest = 10,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            statusCircle.SetValue(CircleView.CircleHeightProperty, 10d);
            statusCircle.SetValue(CircleView.CircleWidthProperty, 10d);
            statusCircle.SetBinding(CircleView.CircleColorProperty, new Binding("Status", converter: new FlightReportDelayStatusToColorConverter()));

            var statusLabel = new Label
            {
                FontSize = 12,
                Margin = new Thickness(5, 0, 0, 0),
                TextColor = Color.FromHex("#333333"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End
            };
            statusLabel.SetBinding(Label.TextProperty, new Binding("Status", converter: new FlightReportDelayStatusToTextConverter()));

            var statusLayout = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal
            };
            statusLayout.Children.Add(statusCircle);
            statusLayout.Children.Add(statusLabel);

            var sentByText = new FormattedString();
            sentByText.Spans.Add(new Span { Text = Translate("FlightReportDetail_Sent_By") });
            sentByText.Spans.Add(new Span { Text = " " });
            var crewCheckInSpan = new Span();
            crewCheckInSpan.SetBinding(Span.TextProperty, "Entity.CrewCheckIn");
            sentByText.Spans.Add(crewCheckInSpan);

            var sentByLabel = new Label
            {
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.FromHex("#4D4D4D"),
                FormattedText = sentByText
            };
            sentByLabel.SetBinding(VisualElement.IsVisibleProperty, "HasCrewCheckInAndIsNotModified");

            var headerRightView = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            headerRightView.Children.Add(statusLayout);
            headerRightView.Children.Add(sentByLabel);
            sectionContainer.SetValue(SectionContainer.RightViewProperty, headerRightView);

            var cantEditIcon = new SvgImage
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
                WidthRequest = 20,
                HeightRequest = 20,
                Margin = new Thickness(7)
            };
            cantEditIcon.SetValue(SvgImage.SvgAssemblyProperty, ResourceAssembly.Shared);
            cantEditIcon.SetValue(SvgImage.SvgNameProperty, "green_info_icon.svg");

            var cantEditLabel = new Label
            {
                FontSize = 14,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                TextColor = Color.FromHex("#0DA399"),
                Text = Translate("FlightReportDetail_Cant_Edit")
            };

            var cantEditLayout = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            cantEditLayout.Children.Add(cantEditIcon);
            cantEditLayout.Children.Add(cantEditLabel);

            var cantEditFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(0, 10, 0, 10),
                CornerRadius = 3,
                HasShadow = false,
                BackgroundColor = Color.FromHex("#DEF3F1"),
                Content = cantEditLayout
            };
            cantEditFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("CanEditDelay", converter: (IValueConverter)Resources["BoolInverterConverter"]));

            var delayQuestion = new PressableScrollableContainer
            {
                Margin = new Thickness(0, 14, 0, 20),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            delayQuestion.SetValue(BasePressableContainer.TitleProperty, AppResources.FlightReportDetail_Exist_Delay);
            delayQuestion.SetValue(BasePressableContainer.SpacingContentProperty, 10);
            delayQuestion.SetValue(BasePressableContainer.OrientationProperty, PressableContainerOrientation.Vertical);
            delayQuestion.SetValue(BasePressableContainer.SelectionModeProperty, BasePressableContainer.PressableContainerSelectionMode.Single);
            delayQuestion.SetBinding(VisualElement.IsVisibleProperty, new Binding("Entity.IsAtdInformed", converter: new BoolInverterConverter()));
            delayQuestion.SetBinding(PressableScrollableContainer.SelectedValueProperty, new Binding("UsersInformDelayValue", BindingMode.TwoWay));
            delayQuestion.SetValue(PressableScrollableContainer.ItemSourceProperty, new Xamarin.Forms.View[]
            {
                CreateDelayAnswer(AppResources.FlightReportDetail_Exist_Delay_Yes, "True"),
                CreateDelayAnswer(AppResources.FlightReportDetail_Exist_Delay_No, "False")
            });

            var changeCommandAction = new InvokeCommandAction();
            changeCommandAction.SetBinding(InvokeCommandAction.CommandProperty, new Binding("Parent.BindingContext.OnChangeCommand", source: this));
            var pressedChangedBehavior = new EventHandlerBehavior();
            pressedChangedBehavior.SetValue(EventHandlerBehavior.EventNameProperty, "PressedChanged");
            ((BindableObjectCollection)pressedChangedBehavior.GetValue(BehaviorPropertiesBase.ActionsProperty)).Add(changeCommandAction);
            delayQuestion.Behaviors.Add(pressedChangedBehavior);

            var pendingIcon = new SvgImage
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
                WidthRequest = 24,
                HeightRequest = 24,
                Margin = new Thickness(7)
            };
            pendingIcon.SetValue(SvgImage.SvgAssemblyProperty, ResourceAssembly.Shared);
            pendingIcon.SetValue(SvgImage.SvgNameProperty, "errorInfo.svg");

            var pendingTimeLabel = new Label
            {
                FontSize = 14,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                TextColor = Color.FromHex("#F43B38")
            };
            pendingTimeLabel.SetBinding(Label.TextProperty, "TimeText");

            var pendingLayout = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            pendingLayout.Children.Add(pendingIcon);
            pendingLayout.Children.Add(pendingTimeLabel);

            var pendingFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(0, 10, 0, 10),
                CornerRadius = 3,
                HasShadow = false,
                BackgroundColor = Color.FromHex("#FEE2E1"),
                Content = pendingLayout
            };
            pendingFrame.SetBinding(VisualElement.IsVisibleProperty, "IsPendingTimeFrameVisible");

            var timesLayout = new StackLayout { Padding = new Thickness(8, 0, 8, 0) };
            timesLayout.Children.Add(CreateTimeRow("FlightReportDetail_Delay_ScheduledTime", "FlightReportEntity.ScheduledTimeOfDepartureFormatted"));
            timesLayout.Children.Add(CreateTimeRow("FlightReportDetail_Delay_ActualTime", "FlightReportEntity.ActualTimeOfDepartureFormatted"));

            var timesFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(0, 10, 0, 10),
                CornerRadius = 3,
                HasShadow = false,
                BackgroundColor = Color.FromHex("#F3F3F3"),
                Content = timesLayout
            };
            timesFrame.SetBinding(VisualElement.IsVisibleProperty, "IsFrameTimesVisible");

            var delaysCollection = new PressableScrollableCollection
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                DataTemplate = sectionTemplate
            };
            delaysCollection.SetBinding(VisualElement.IsVisibleProperty, "IsUserInformDelayVisible");
            delaysCollection.SetBinding(PressableScrollableCollection.ItemsSourceProperty, "Delays");
            delaysCollection.SetValue(BasePressableContainer.OrientationProperty, PressableContainerOrientation.Horizontal);
            delaysCollection.SetValue(PressableScrollableCollection.IsScrollEnabledProperty, false);

            var addButton = new MaterialButton
            {
                Size = MaterialButtonSize.Small,
                Type = MaterialButtonType.Secondary,
                Text = Translate("FlightReportDetail_Delay_Button_Add")
            };
            Grid.SetColumn(addButton, 0);
            addButton.SetBinding(MaterialButton.CommandProperty, "AddDelayCommand");
            addButton.SetBinding(VisualElement.IsEnabledProperty, "CanEditDelay");
            addButton.SetBinding(VisualElement.IsVisibleProperty, "AddButtonVisible");

            var removeButton = new MaterialButton
            {
                Size = MaterialButtonSize.Small,
                Type = MaterialButtonType.Primary
            };
            Grid.SetColumn(removeButton, 1);
            removeButton.SetBinding(MaterialButton.CommandProperty, "RemoveDelayCommand");
            removeButton.SetBinding(VisualElement.IsEnabledProperty, "CanEditDelay");
            removeButton.SetBinding(MaterialButton.TextProperty, "ButtonCountText");
            removeButton.SetBinding(VisualElement.IsVisibleProperty, "RemoveButtonVisible");

            var buttonsGrid = new Grid { ColumnSpacing = 7 };
            buttonsGrid.SetBinding(VisualElement.IsVisibleProperty, "IsUserInformDelayVisible");
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            buttonsGrid.Children.Add(addButton);
            buttonsGrid.Children.Add(removeButton);

            var commentField = new MaterialTextField
            {
                Placeholder = Translate("FlightReportDetail_Delay_Comment"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            commentField.SetBinding(VisualElement.IsEnabledProperty, "CanEditDelay");
            commentField.SetBinding(BaseMaterialControl.TextProperty, new Binding("Comment", BindingMode.TwoWay));
            commentField.SetBinding(BaseMaterialControl.OnFocusLostCommandProperty, "OnChangeComment");
            commentField.SetBinding(VisualElement.IsVisibleProperty, "IsUserInformDelayVisible");

            var contentLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            contentLayout.Children.Add(cantEditFrame);
            contentLayout.Children.Add(delayQuestion);
            contentLayout.Children.Add(pendingFrame);
            contentLayout.Children.Add(timesFrame);
            contentLayout.Children.Add(delaysCollection);
            contentLayout.Children.Add(buttonsGrid);
            contentLayout.Children.Add(commentField);
            sectionContainer.SetValue(BaseExpandableContainer.ContentContainerProperty, contentLayout);

            View = this;
            // The rows find this view by the name "View" to reach the section's binding context.
            var nameScope = Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("View", this);
            SectionContainer = sectionContainer;
            SectionQuestionDeparture = delayQuestion;
            Collection = delaysCollection;

            Content = sectionContainer;
        }

        /// <summary>
        /// Builds one Yes/No option for the delay question. The chosen option's value flows through
        /// the two-way binding into UsersInformDelayValue.
        /// </summary>
        private static PressableLabelFrame CreateDelayAnswer(string text, string value)
        {
            // FillAndExpand lets each answer stretch across the vertically stacked question.
            var answer = new PressableLabelFrame { HorizontalOptions = LayoutOptions.FillAndExpand };
            answer.SetValue(PressableLabelFrame.TextProperty, text);
            answer.SetValue(PressableFrame.ButtonHeightProperty, 44);
            answer.SetValue(PressableFrame.UnselectableProperty, true);
            answer.SetValue(PressableFrame.EnabledTextColorProperty, "#FFFFFF");
            answer.SetValue(PressableFrame.DisabledTextColorProperty, "#666666");
            answer.SetValue(PressableFrame.DisabledBackgroundColorProperty, "#f4f4f4");
            answer.SetValue(PressableFrame.BorderWidthProperty, 1);
            answer.SetValue(PressableFrame.CornerRadiusProperty, 5);
            // The value is the string "True" or "False", not a bool, so UsersInformDelayValue
            // receives text.
            answer.SetValue(PressableFrame.ValueProperty, value);
            answer.SetValue(PressableLabelFrame.FontSizeProperty, 13);
            return answer;
        }

        /// <summary>
        /// Builds one row with a bold title on the left and a right-aligned value bound to
        /// valuePath, resolved against the inherited binding context.
        /// </summary>
        private static StackLayout CreateTimeRow(string titleKey, string valuePath)
        {
            // The title is translated once through Translate and set as plain text, while only the
            // value is bound; for example, the scheduled row shows the translated
            // FlightReportDetail_Delay_ScheduledTime text beside
            // FlightReportEntity.ScheduledTimeOfDepartureFormatted.
            var titleLabel = new Label
            {
                FontSize = 13,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = Color.FromHex("#333333"),
                FontAttributes = FontAttributes.Bold,
                Text = Translate(titleKey)
            };

            // HorizontalOptions End on the value, together with StartAndExpand on the title,
            // pushes the value to the right edge of the row.
            var valueLabel = new Label
            {
                FontSize = 13,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                TextColor = Color.FromHex("#333333")
            };
            valueLabel.SetBinding(Label.TextProperty, valuePath);

            // Spacing 0 leaves the gap between title and value to the expanding title alone.
            var row = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            row.Children.Add(titleLabel);
            row.Children.Add(valueLabel);
            return row;
        }

        /// <summary>
        /// The key is resolved once, while the view is built. The returned string is assigned as
        /// plain text, so the label will not update if the language changes later.
        /// </summary>
        private static string Translate(string key)
        {
            var extension = new EmployeeTranslateExtension { Text = key };
            // ProvideValue gets no service provider because no XAML parser is involved; the cast
            // throws if the extension returns a non-string object, while a null result passes
            // through.
            return (string)((Xamarin.Forms.Xaml.IMarkupExtension)extension).ProvideValue(null);
        }
    }
}
