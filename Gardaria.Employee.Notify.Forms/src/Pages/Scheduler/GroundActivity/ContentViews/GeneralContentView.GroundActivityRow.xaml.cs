/*
 * Builds one list row in code: a small time badge under a short vertical bar, a bold title and a
 * right-aligned duration. The row's bindings read Begin, Title and Duration from whatever binding
 * context the cell receives. Each call returns a fresh ViewCell with its own controls.
 */
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.Forms.Converters;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.GroundActivity.ContentViews
{
    public partial class GeneralContentView : ContentView
    {
        private ViewCell LoadDataTemplate()
        {
            ViewCell viewCell = new ViewCell();
            // The 27-unit left padding indents the row, and the horizontal orientation lines up
            // the badge stack, title and duration side by side.
            StackLayout stackActionMain = new StackLayout { Spacing = 6, Padding = new Thickness(27, 0, 0, 0), Orientation = StackOrientation.Horizontal };
            StackLayout stackActionTitle = new StackLayout { Spacing = 0, VerticalOptions = LayoutOptions.Center };

            // The title stack is vertical by default, so this 2-by-14 bar sits centred directly
            // above the time badge.
            stackActionTitle.Children.Add(new BoxView
            {
                HeightRequest = 14,
                BackgroundColor = Color.FromRgba(77, 77, 77, 255),
                WidthRequest = 2,
                HorizontalOptions = LayoutOptions.Center,
            });

            Label labelTimeType = new Label
            {
                FontSize = 13,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.White
            };
            // The format shows Begin's hour and minute followed by the literal text, so 14:05
            // appears as "14:05 UTC" without any time-zone conversion.
            labelTimeType.SetBinding(Label.TextProperty, new Binding("Begin", stringFormat: "{0:HH:mm UTC}"));

            stackActionTitle.Children.Add(new Frame
            {
                Padding = new Thickness(5, 3),
                IsClippedToBounds = true,
                CornerRadius = 3,
                HasShadow = false,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromRgba(110, 110, 65, 255),
                Content = labelTimeType
            });
            stackActionMain.Children.Add(stackActionTitle);

            Span spanTitle = new Span
            {
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.FromRgba(77, 77, 77, 255),
                FontSize = 13
            };
            // The converter gets the Title value together with the prefix as its parameter.
            spanTitle.SetBinding(Span.TextProperty, new Binding("Title",
                converter: new StringCodeToResourceConverter(), converterParameter: "SimActivity_GeneralContent_"));

            Label labelTitle = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                TranslationY = 7,
                FormattedText = new FormattedString { Spans = { spanTitle } }
            };
            stackActionMain.Children.Add(labelTitle);

            Label labelDuration = new Label
            {
                TranslationY = 7,
                TextColor = Color.FromRgba(77, 77, 77, 255),
                VerticalOptions = LayoutOptions.Center,
                FontSize = 13,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            labelDuration.SetBinding(Label.TextProperty, new Binding("Duration", converter: new TimeSpanToStringConverter()));
            stackActionMain.Children.Add(labelDuration);

            viewCell.View = stackActionMain;
            return viewCell;
        }
    }
}
