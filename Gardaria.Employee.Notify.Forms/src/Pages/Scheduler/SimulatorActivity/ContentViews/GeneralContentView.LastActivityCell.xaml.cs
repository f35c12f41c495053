/*
 * Builds a list cell in code: a small vertical marker (a thin bar above a boxed start time), then
 * a bold title, then a right-aligned duration. Each part is bound to the item's Begin, Title and
 * Duration properties. The cell therefore shows whatever binding context the list assigns, and
 * each call creates a fresh view tree with no shared state.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.SimulatorActivity.ContentViews
{
    public partial class GeneralContentView : ContentView
    {
        /// <summary>
        /// Returns a new cell on each call; its bindings resolve only once a BindingContext
        /// exposing Begin, Title and Duration is set.
        /// </summary>
        private static ViewCell LoadDataTemplate()
        {
            // A 2-wide, 14-high bar in the same color as the time badge's background, so bar and
            // badge read as one marker.
            var markerLine = new BoxView
            {
                HeightRequest = 14d,
                BackgroundColor = new Color(0.5058823823928833, 0.35686275362968445, 0.8313725590705872, 1d),
                WidthRequest = 2d,
                HorizontalOptions = LayoutOptions.Center
            };

            var beginLabel = new Label
            {
                FontSize = 13d,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.White
            };
            // Shows hours and minutes on a 24-hour clock followed by a literal UTC, e.g. 09:05
            // UTC; the format itself converts no time zone.
            beginLabel.SetBinding(Label.TextProperty, new Binding("Begin", stringFormat: "{0:HH:mm UTC}"));

            var beginFrame = new Frame
            {
                Padding = new Thickness(5d, 3d, 5d, 3d),
                IsClippedToBounds = true,
                CornerRadius = 3f,
                HasShadow = false,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = new Color(0.5058823823928833, 0.35686275362968445, 0.8313725590705872, 1d),
                Content = beginLabel
            };

            // Zero spacing keeps the bar touching the badge.
            var timeline = new StackLayout
            {
                Spacing = 0d,
                VerticalOptions = LayoutOptions.Center
            };
            timeline.Children.Add(markerLine);
            timeline.Children.Add(beginFrame);

            var titleSpan = new Span
            {
                FontAttributes = FontAttributes.Bold,
                TextColor = new Color(0.3019607961177826, 0.3019607961177826, 0.3019607961177826, 1d),
                FontSize = 13d
            };
            titleSpan.SetBinding(Span.TextProperty, new Binding(
                "Title",
                converter: new Gardaria.Employee.Notify.Forms.Converters.StringCodeToResourceConverter(),
                converterParameter: "SimActivity_GeneralContent_"));

            var formattedTitle = new FormattedString();
            formattedTitle.Spans.Add(titleSpan);

            // TranslationY moves this label, and the duration label, 7 units down after layout
            // without changing their measured size.
            var titleLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                TranslationY = 7d,
                FormattedText = formattedTitle
            };

            // EndAndExpand takes the row's leftover width, pushing the duration to the right edge.
            var durationLabel = new Label
            {
                TranslationY = 7d,
                TextColor = new Color(0.3019607961177826, 0.3019607961177826, 0.3019607961177826, 1d),
                VerticalOptions = LayoutOptions.Center,
                FontSize = 13d,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            durationLabel.SetBinding(Label.TextProperty, new Binding(
                "Duration",
                converter: new Gardaria.Employee.Forms.Converters.TimeSpanToStringConverter()));
            // Visibility comes from the same Duration value through a separate converter,
            // independent of the text binding.
            durationLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                "Duration",
                converter: new Gardaria.Employee.Notify.Forms.Converters.TimeSpanToVisibilityConverter()));

            // The 27-unit left padding indents the whole row.
            var rowLayout = new StackLayout
            {
                Spacing = 6d,
                Padding = new Thickness(27d, 0d, 0d, 0d),
                Orientation = StackOrientation.Horizontal
            };
            rowLayout.Children.Add(timeline);
            rowLayout.Children.Add(titleLabel);
            rowLayout.Children.Add(durationLabel);

            return new ViewCell { View = rowLayout };
        }
    }
}
