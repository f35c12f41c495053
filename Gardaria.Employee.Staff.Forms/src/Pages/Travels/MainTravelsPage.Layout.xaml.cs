/*
 * Builds the travels landing page in code rather than XAML. A header image, two title labels, four
 * option frames, a reservations footer and a loading overlay are created and placed as the page
 * content. The header image binds with the page itself as source, while the other bindings use
 * path strings that resolve against the BindingContext. Every colour, style and converter comes
 * through FindResource, so the page's Resources must be assigned before any lookup.
 */
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.Forms.Controls;
using Gardaria.Employee.Staff.Forms.Extensions;
using Gardaria.Employee.Staff.Forms.Styles;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Controls.Loading;
using Gardaria.Employee.Forms.Enums;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using FFImageLoading.Work;
using FFImageLoading.Transformations;
using Xamarin.Forms;

using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainTravelsPage : BaseStaffPage
    {
        /// <summary>
        /// The footer and header image use -10 horizontal offsets, which cancel mainLayout's 10
        /// padding so they span the full width. Both Grid children share the default cell, and the
        /// overlay is added last so it covers the layout while IsBusy is true.
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary
            {
                MergedWith = typeof(MainStyle)
            };
            Title = Translate("MainPage_Travels");
            BackgroundColor = (Color)FindResource("GreyBlack");

            var headerImage = new SvgCachedImage
            {
                Margin = new Thickness(-10, 0, -10, 0),
                Aspect = Aspect.AspectFit
            };
            headerImage.SetBinding(CachedImage.SourceProperty, new Binding("PlaneSkyImage",
                source: this,
                converter: (IValueConverter)FindResource("StaffStringToImageSourceConverter")));

            var titleLabel = CreateHeaderLabel("Travels_Choose_a_Destiny");
            var subtitleLabel = CreateHeaderLabel("Travels_We_Take_You");
            subtitleLabel.FontAttributes = FontAttributes.Bold;

            var titlesLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            titlesLayout.Children.Add(titleLabel);
            titlesLayout.Children.Add(subtitleLabel);

            var priorityStandbyFrame = CreateOptionFrame("Travels_Search_Flight_Prioritary_Standby", "CanGoPriorityStandbys", "CmdGoRequestPrioritaryStandby");
            var standbyFrame = CreateOptionFrame("Travels_Search_Flight_Standby", "CanGoStandardStandbys", "CmdGoRequestStandby");
            var serviceFlightsFrame = CreateOptionFrame("Travels_Service_Flights", "CanGoServiceFlights", null);
            var zedFrame = CreateOptionFrame("Travels_ZED_Agreements", "CanGoZedRequests", "CmdGoRequestZEDFligh");

            var whiteArrowImage = new SvgImage
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 6,
                TranslationY = 5
            };
            whiteArrowImage.SetValue(SvgImage.SvgNameProperty, "white-arrow.svg");
            whiteArrowImage.SetValue(SvgImage.SvgAssemblyProperty, ResourceAssembly.Staff);

            var circleLabel = new CircleLabel
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FillColor = (Color)FindResource("GreyBlack"),
                StrokeColor = (Color)FindResource("GreyBlack"),
                HeightRequest = 40,
                TranslationY = 27,
                WidthRequest = 40
            };
            circleLabel.SetValue(CircleLabel.StrokeThicknessProperty, 0d);
            circleLabel.Content = whiteArrowImage;

            var reservationsLabel = new Label
            {
                HeightRequest = 40,
                BackgroundColor = (Color)FindResource("GreyBlack"),
                Text = Translate("Travels_My_Reservations"),
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)FindResource("LabelSixteenMedium")
            };

            var bookingLayout = new StackLayout
            {
                Padding = new Thickness(-10, 0, -10, 0),
                VerticalOptions = LayoutOptions.End,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var bookingTap = new TapGestureRecognizer();
            bookingTap.SetBinding(TapGestureRecognizer.CommandProperty, "CmdGoBooking");
            bookingLayout.GestureRecognizers.Add(bookingTap);
            bookingLayout.Children.Add(circleLabel);
            bookingLayout.Children.Add(reservationsLabel);

            var mainLayout = new StackLayout
            {
                Padding = new Thickness(10, 0, 10, 0)
            };
            mainLayout.Children.Add(headerImage);
            mainLayout.Children.Add(titlesLayout);
            mainLayout.Children.Add(priorityStandbyFrame);
            mainLayout.Children.Add(standbyFrame);
            mainLayout.Children.Add(serviceFlightsFrame);
            mainLayout.Children.Add(zedFrame);
            mainLayout.Children.Add(bookingLayout);

            var loadingOverlay = new LoadingOverlay
            {
                Text = Translate("Travels_Loading")
            };
            loadingOverlay.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            loadingOverlay.SetBinding(LoadingOverlay.IsLoadingProperty, "IsBusy");

            var rootGrid = new Grid
            {
                BackgroundColor = Color.White
            };
            rootGrid.Children.Add(mainLayout);
            rootGrid.Children.Add(loadingOverlay);

            Content = rootGrid;
        }

        private Label CreateHeaderLabel(string textKey)
        {
            return new Label
            {
                Text = Translate(textKey),
                TextColor = (Color)FindResource("GreyBlack"),
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 20,
                BackgroundColor = Color.Transparent
            };
        }

        /// <summary>
        /// One bool path drives both IsEnabled and Opacity, so a disabled option is greyed out and
        /// ignores taps. The service flights option passes a null command path, so it gets no tap
        /// recognizer and never runs a command.
        /// </summary>
        private Frame CreateOptionFrame(string textKey, string enabledPath, string commandPath)
        {
            var frame = new Frame
            {
                HeightRequest = 48,
                HasShadow = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
                Padding = new Thickness(15, 0, 0, 0),
                CornerRadius = 5f,
                OutlineColor = (Color)FindResource("LightGrey")
            };
            frame.SetBinding(VisualElement.IsEnabledProperty, enabledPath);
            frame.SetBinding(VisualElement.OpacityProperty, new Binding(enabledPath,
                converter: (IValueConverter)FindResource("BoolToOpacityConverter")));

            // A binding path cannot be null, so the recognizer is added only when a command path
            // is given.
            if (commandPath != null)
            {
                var tapGesture = new TapGestureRecognizer();
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
                frame.GestureRecognizers.Add(tapGesture);
            }

            var optionLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var optionLabel = new Label
            {
                Text = Translate(textKey),
                TextColor = (Color)FindResource("GreyBlack"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                Style = (Style)FindResource("LabelSixteenMedium")
            };
            optionLayout.Children.Add(optionLabel);

            var arrowImage = new SvgImage
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.End,
                HeightRequest = 10
            };
            arrowImage.SetValue(SvgImage.SvgNameProperty, "right-arrow.svg");
            arrowImage.SetValue(SvgImage.SvgAssemblyProperty, ResourceAssembly.Forms);
            optionLayout.Children.Add(arrowImage);

            frame.Content = optionLayout;
            return frame;
        }

        private static string Translate(string key)
        {
            // The translate extension is run by hand with a null service provider, and its result
            // is cast to a string.
            return (string)((IMarkupExtension)new StaffTranslateExtension { Text = key }).ProvideValue(null);
        }

        /// <summary>
        /// Page resources are checked first, then the application's resources. If neither has the
        /// key, the method returns null.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            object applicationValue = null;
            // If there is no current application or it has no resources, the lookup is skipped and
            // applicationValue stays null.
            Application.Current?.Resources?.TryGetValue(key, out applicationValue);
            return applicationValue;
        }
    }
}
