/*
 * Builds, in code, the grid view cell for one beneficiary, stacking a placeholder layout, a
 * detailed layout and a tap layer in a single root grid. Which of the two content layouts shows is
 * decided by binding TypeOfBeneficiary through one shared converter with a different parameter for
 * each. Most bindings read the cell's item, but the check image reads the page and the tap command
 * reads BeneficiaryList's context. Every resource comes through FindResource, which tries the
 * page's dictionary before the application's.
 */
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.GridView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby {
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Pages\\Travels\\RequestStandby\\TravelsPaxPage.xaml")]
    public partial class TravelsPaxPage : global::Gardaria.Employee.Staff.Forms.Pages.Base.BaseStaffPage {

        private object LoadBeneficiaryTemplate() {
            var cell = new GridViewXamlCell();

            var rootGrid = new Grid {
                BackgroundColor = (Color)FindResource("GreyBackBeneficiaries")
            };

            var emptyLayout = new StackLayout {
                BackgroundColor = (Color)FindResource("GreyBackBeneficiaries"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            // The extended layout below binds the same property through the same converter, and
            // only the parameter differs, so the converter's mapping of TypeOfBeneficiary alone
            // decides which layout appears.
            emptyLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("TypeOfBeneficiary",
                    converter: (IValueConverter)FindResource("OtherPassengerCellTypeToVisibilityConverter"),
                    converterParameter: "BeneficiaryPassengerEmpty"));
            rootGrid.Children.Add(emptyLayout);

            var extendedLayout = new StackLayout();
            extendedLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("TypeOfBeneficiary",
                    converter: (IValueConverter)FindResource("OtherPassengerCellTypeToVisibilityConverter"),
                    converterParameter: "BeneficiaryPassengerExtended"));

            var contentGrid = new Grid {
                RowSpacing = 0d,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = (Color)FindResource("GreyBackBeneficiaries")
            };
            // Star heights split the grid 7 to 3; a cell 100 units tall gives 70 to the image area
            // and 30 to the name row.
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(7, GridUnitType.Star) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3, GridUnitType.Star) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var imageGrid = new Grid {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(imageGrid, 0);
            Grid.SetColumn(imageGrid, 0);

            var typeLayout = new StackLayout {
                Spacing = 0d,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            var typeImage = new SvgCachedImage {
                HeightRequest = 61d,
                WidthRequest = 61d
            };
            typeImage.SetBinding(CachedImage.SourceProperty,
                new Binding("PassengerTypeSelection",
                    converter: (IValueConverter)FindResource("StaffObjectToStringAndStringToImageSourceConverter")));
            typeLayout.Children.Add(typeImage);
            imageGrid.Children.Add(typeLayout);

            // This layout is added to imageGrid after typeLayout with no row or column set, so
            // both share one cell and the check circle draws over the type image.
            var circleLayout = new StackLayout {
                StyleId = "SLayoutCicleYellow",
                Spacing = 0d,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            var checkImage = new SvgCachedImage {
                HeightRequest = 70d,
                WidthRequest = 70d
            };
            checkImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBeneficiarySelected"));
            // Because the source is the page, every cell shows the same circle image, while its
            // visibility still follows each item's own IsBeneficiarySelected.
            checkImage.SetBinding(CachedImage.SourceProperty,
                new Binding("PaxCircleWithCheckImage",
                    converter: (IValueConverter)FindResource("StaffStringToImageSourceConverter"),
                    source: this));
            circleLayout.Children.Add(checkImage);
            imageGrid.Children.Add(circleLayout);
            contentGrid.Children.Add(imageGrid);

            var nameLabel = new ExLabel {
                StyleId = "LabelNameBeneficiary",
                Margin = new Thickness(2d),
                IsVisible = true
            };
            nameLabel.SetBinding(Label.TextProperty, new Binding("FullName"));
            Grid.SetRow(nameLabel, 1);
            Grid.SetColumn(nameLabel, 0);
            // This style is the default; the trigger below swaps in PassengerNameSelected while
            // IsBeneficiarySelected matches "True" and restores this one when it no longer
            // matches.
            nameLabel.Style = (Style)FindResource("PassengerNameNotSelected");

            var selectedTrigger = new DataTrigger(typeof(Label)) {
                Binding = new Binding("IsBeneficiarySelected"),
                Value = "True"
            };
            selectedTrigger.Setters.Add(new Setter {
                Property = VisualElement.StyleProperty,
                Value = FindResource("PassengerNameSelected")
            });
            nameLabel.Triggers.Add(selectedTrigger);
            contentGrid.Children.Add(nameLabel);

            extendedLayout.Children.Add(contentGrid);
            rootGrid.Children.Add(extendedLayout);

            // Added last with no row or column, this layout lies on top of both content layouts in
            // the root grid and receives the taps for the whole cell.
            var tapLayout = new StackLayout();
            var tapGesture = new TapGestureRecognizer();
            // The cell's own binding context is the item, so the command is reached through
            // BeneficiaryList's BindingContext, and the "." binding passes the tapped item itself
            // as the parameter.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("BindingContext.CmdSelectBeneficiaries", source: BeneficiaryList));
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            tapLayout.GestureRecognizers.Add(tapGesture);
            rootGrid.Children.Add(tapLayout);

            cell.View = rootGrid;
            return cell;
        }

        /// <summary>
        /// A page-level resource wins over an application one with the same key; a key missing from
        /// both makes the application dictionary's indexer throw.
        /// </summary>
        private object FindResource(string key) {
            if (Resources != null && Resources.TryGetValue(key, out var value)) {
                return value;
            }
            return Application.Current.Resources[key];
        }
    }
}
