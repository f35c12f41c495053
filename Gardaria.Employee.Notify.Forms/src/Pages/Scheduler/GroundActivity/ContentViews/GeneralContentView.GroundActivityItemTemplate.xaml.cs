/*
 * Builds the visuals for a ground activity list row in code, next to a XAML-backed content view
 * whose constructor only loads its markup. The private static factory returns a DataTemplate whose
 * rows are horizontal stacks: an SVG icon, a dark badge with the bound Begin time, the bound Title
 * as bold text, and the bound Duration pushed to the right edge. Every value comes from bindings,
 * so each row shows whatever object is set as its binding context.
 */
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Notify.Entities.Dtos;
using Gardaria.Employee.Notify.Forms.Converters;
using Gardaria.Employee.Notify.Forms.Extensions;
using Gardaria.Employee.Notify.Forms.ViewModels.Scheduler.Tabs.GroundActivity;
using Gardaria.Employee.Notify.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.GroundActivity.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GeneralContentView : ContentView
    {
        //-------------------------------------------------------------------------------------------------------
        // Constructors
        //-------------------------------------------------------------------------------------------------------
        #region Constructor

        public GeneralContentView()
        {
            // Loads the compiled XAML. Any named elements in that markup are unset until this call
            // has run.
            InitializeComponent();

        }
        #endregion

        //-------------------------------------------------------------------------------------------------------
        // Templates
        //-------------------------------------------------------------------------------------------------------
        #region Templates

        private static DataTemplate CreateGroundActivityItemTemplate()
        {
            // The lambda runs each time a row is realized, so every row gets its own views and
            // converter instances instead of sharing one tree.
            return new DataTemplate(() =>
            {
                // One grey shared by the title and duration. The begin label uses white because it
                // sits on the dark badge.
                var textColor = Color.FromRgb(77, 77, 77);

                var layout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Spacing = 6d
                };

                var icon = new SvgImage
                {
                    HeightRequest = 21d,
                    WidthRequest = 21d,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center
                };
                // The icon needs both its file name and the assembly that holds the embedded SVG.
                icon.SetValue(SvgImage.SvgNameProperty, "ground_activity.svg");
                icon.SetValue(SvgImage.SvgAssemblyProperty, ResourceAssembly.Notify);
                layout.Children.Add(icon);

                var beginLabel = new Label
                {
                    FontSize = 13d,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    TextColor = Color.White
                };
                // The letters UTC are copied as literal text, so the value is shown as given: a
                // Begin of 14:05 renders as 14:05 UTC, with no time zone conversion.
                beginLabel.SetBinding(Label.TextProperty, new Binding("Begin", stringFormat: "{0:HH:mm UTC}"));

                var beginFrame = new Frame
                {
                    Padding = new Thickness(5d, 3d, 5d, 3d),
                    IsClippedToBounds = true,
                    CornerRadius = 3f,
                    HasShadow = false,
                    VerticalOptions = LayoutOptions.Center,
                    BackgroundColor = Color.FromRgb(110, 110, 65),
                    Content = beginLabel
                };
                layout.Children.Add(beginFrame);

                var titleSpan = new Span
                {
                    FontAttributes = FontAttributes.Bold,
                    TextColor = textColor,
                    FontSize = 13d
                };
                // The converter receives the Title together with the fixed prefix as its
                // parameter.
                titleSpan.SetBinding(Span.TextProperty, new Binding("Title",
                    converter: new StringCodeToResourceConverter(),
                    converterParameter: "SimActivity_GeneralContent_"));

                var formattedTitle = new FormattedString();
                formattedTitle.Spans.Add(titleSpan);

                var titleLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FormattedText = formattedTitle
                };
                layout.Children.Add(titleLabel);

                // EndAndExpand makes this label take the leftover width and sit at the far right,
                // whatever the title's length.
                var durationLabel = new Label
                {
                    TextColor = textColor,
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = 13d,
                    HorizontalOptions = LayoutOptions.EndAndExpand
                };
                durationLabel.SetBinding(Label.TextProperty, new Binding("Duration", converter: new TimeSpanToStringConverter()));
                layout.Children.Add(durationLabel);

                // Wrapping the layout in a ViewCell makes the template usable as a ListView item.
                return new ViewCell { View = layout };
            });
        }
        #endregion
    }
}
