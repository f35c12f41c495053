/*
 * Builds, in code, a list row cell that shows an activity's start time, resolved title and
 * duration, each bound by path to the cell's BindingContext. A left column stacks a thin accent
 * marker above a colored frame holding the start time, and the title and duration labels follow it
 * in an indented horizontal row. Each call creates a new, independent set of views.
 */
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Containers;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.Forms.Converters;
using Gardaria.Employee.Notify.Forms.Pages.Scheduler.SimulatorActivity.ContentViews;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.SimulatorActivity.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GeneralContentView : ContentView
    {
        private static ViewCell CreateActivityCell()
        {
            // The accent color is shared by the marker and the time frame so they read as one
            // shape, and the text color is shared by the title and duration.
            var accentColor = Color.FromHex("#815BD4");
            var textColor = Color.FromHex("#4D4D4D");

            var marker = new BoxView
            {
                HeightRequest = 14,
                BackgroundColor = accentColor,
                WidthRequest = 2,
                HorizontalOptions = LayoutOptions.Center
            };

            var beginLabel = new Label
            {
                FontSize = 13,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.White
            };
            // The letters UTC are copied literally after the 24-hour time, so 14:05 shows as
            // "14:05 UTC"; the format does not convert Begin to another zone.
            beginLabel.SetBinding(Label.TextProperty, new Binding("Begin", stringFormat: "{0:HH:mm UTC}"));

            var beginFrame = new Frame
            {
                Padding = new Thickness(5, 3, 5, 3),
                IsClippedToBounds = true,
                CornerRadius = 3,
                HasShadow = false,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = accentColor,
                Content = beginLabel
            };

            var timeLayout = new StackLayout
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.Center
            };
            timeLayout.Children.Add(marker);
            timeLayout.Children.Add(beginFrame);

            var titleSpan = new Span
            {
                FontAttributes = FontAttributes.Bold,
                TextColor = textColor,
                FontSize = 13
            };
            titleSpan.SetBinding(Span.TextProperty, new Binding("Title",
                converter: new StringCodeToResourceConverter(),
                converterParameter: "SimActivity_GeneralContent_"));

            var titleText = new FormattedString();
            titleText.Spans.Add(titleSpan);

            // TranslationY moves the label 7 units down after layout, half the 14-unit marker
            // height, so its center lines up with the frame rather than the whole stack.
            var titleLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                TranslationY = 7,
                FormattedText = titleText
            };

            // EndAndExpand lets this label take the row's spare width and pushes the duration to
            // the right edge.
            var durationLabel = new Label
            {
                TranslationY = 7,
                TextColor = textColor,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 13,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            durationLabel.SetBinding(Label.TextProperty, new Binding("Duration", converter: new TimeSpanToStringConverter()));

            var rowLayout = new StackLayout
            {
                Spacing = 6,
                Padding = new Thickness(27, 0, 0, 0),
                Orientation = StackOrientation.Horizontal
            };
            rowLayout.Children.Add(timeLayout);
            rowLayout.Children.Add(titleLabel);
            rowLayout.Children.Add(durationLabel);

            return new ViewCell { View = rowLayout };
        }
    }
}
