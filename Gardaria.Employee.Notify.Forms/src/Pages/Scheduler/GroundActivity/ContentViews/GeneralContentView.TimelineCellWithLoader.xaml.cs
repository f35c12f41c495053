/*
 * Builds the code-behind of a general activity view. The constructor first builds the
 * XAML-declared components and then passes the finished view to Loader.Start. A static factory
 * creates, in code, a list cell for one activity: a timeline mark with the start time, a
 * translated title, and a duration shown only when it applies. The cell binds by path to the
 * Begin, Title and Duration properties of whatever object becomes its binding context.
 */
using Gardaria.Employee.Forms.BaseClasses;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.Forms.Converters;
using Gardaria.Employee.Notify.Forms.ViewModels.Scheduler.GroundActivity.ContentViews;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.GroundActivity.ContentViews
{
    public partial class GeneralContentView : ContentView
    {
        public GeneralContentView()
        {
            InitializeComponent();
            // This runs after InitializeComponent, so the named XAML elements already exist when
            // Loader receives the view.
            Loader.Start(this);

        }

        /// <summary>
        /// Each call returns a new cell with its own bindings and converter instances. Nothing is
        /// shared between rows except the colour value.
        /// </summary>
        private static ViewCell CreateActivityCell()
        {
            var darkGray = Color.FromHex("#4D4D4D");

            var cell = new ViewCell();

            var activityLayout = new StackLayout
            {
                Spacing = 6,
                Padding = new Thickness(27, 0, 0, 0),
                Orientation = StackOrientation.Horizontal
            };

            var timelineLayout = new StackLayout
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.Center
            };

            // A 14-unit-high, 2-unit-wide line drawn above the time badge forms the timeline
            // connector.
            var timelineLine = new BoxView
            {
                HeightRequest = 14,
                BackgroundColor = darkGray,
                WidthRequest = 2,
                HorizontalOptions = LayoutOptions.Center
            };
            timelineLayout.Children.Add(timelineLine);

            var beginFrame = new Frame
            {
                Padding = new Thickness(5, 3, 5, 3),
                IsClippedToBounds = true,
                CornerRadius = 3,
                HasShadow = false,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#6E6E41")
            };

            var beginLabel = new Label
            {
                FontSize = 13,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.White
            };
            // The format writes the text UTC as literal characters and does not convert the time.
            // For example, a Begin of 14:05 is shown as "14:05 UTC".
            beginLabel.SetBinding(Label.TextProperty, new Binding("Begin", stringFormat: "{0:HH:mm UTC}"));
            beginFrame.Content = beginLabel;
            timelineLayout.Children.Add(beginFrame);
            activityLayout.Children.Add(timelineLayout);

            var titleLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                TranslationY = 7
            };
            var titleSpan = new Span
            {
                FontAttributes = FontAttributes.Bold,
                TextColor = darkGray,
                FontSize = 13
            };
            titleSpan.SetBinding(Span.TextProperty, new Binding("Title", converter: new StringCodeToResourceConverter(), converterParameter: "SimActivity_GeneralContent_"));
            var titleText = new FormattedString();
            titleText.Spans.Add(titleSpan);
            titleLabel.FormattedText = titleText;
            activityLayout.Children.Add(titleLabel);

            var durationLabel = new Label
            {
                TranslationY = 7,
                TextColor = darkGray,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 13,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            durationLabel.SetBinding(Label.TextProperty, new Binding("Duration", converter: new TimeSpanToStringConverter()));
            // The same Duration value drives both the text and the visibility, so the label hides
            // itself when the visibility converter says the duration should not be shown.
            durationLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Duration", converter: new TimeSpanToVisibilityConverter()));
            activityLayout.Children.Add(durationLabel);

            cell.View = activityLayout;
            return cell;
        }
    }
}
