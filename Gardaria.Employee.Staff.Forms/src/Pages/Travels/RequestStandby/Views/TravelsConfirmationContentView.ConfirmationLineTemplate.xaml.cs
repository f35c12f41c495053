/*
 * Builds in code the row template for a confirmation list: each row is a disabled ViewCell whose
 * single-row grid shows a description, a quantity with unit price, and a bold total. Everything
 * except the currency text is bound to the row's binding context. Labels take their style and text
 * color from the running application's resources, and the currency text comes from the staff
 * translation extension.
 */
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Notify.Forms.Extensions;
using Gardaria.Employee.Staff.Forms.Extensions;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby.Interfaces;
using Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby.ViewModels;
using Gardaria.Employee.Staff.Holidays.Entities;
using Gardaria.Employee.Staff.MVVM.Mvvm;
using Gardaria.Employee.Staff.Services.Interfaces.Shared;
using Gardaria.Employee.Staff.Services.Interfaces.Travels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby.Views
{
    public partial class TravelsConfirmationContentView : ContentView
    {
        public TravelsConfirmationContentView() => InitializeComponent();

        private sealed partial class ConfirmationLineTemplate
        {
            /// <summary>
            /// Builds a new visual tree on each call, so every row gets its own grid and labels.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var grid = new Grid
                {
                    ColumnSpacing = 1d,
                    RowSpacing = 1d
                };
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                // The star weights 3:1:3:3 divide the width into tenths, giving 30%, 10%, 30% and
                // 30%; the second column never gets a child, so it only spaces the description
                // from the price.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

                var descriptionStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetRow(descriptionStack, 0);
                Grid.SetColumn(descriptionStack, 0);
                var descriptionLabel = CreateLabel("LabelFourteen");
                descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description"));
                descriptionStack.Children.Add(descriptionLabel);
                grid.Children.Add(descriptionStack);

                var priceStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetRow(priceStack, 0);
                Grid.SetColumn(priceStack, 2);
                // Quantity has no string format and shows in the same horizontal stack as the
                // price, reading for example "2 12.50" followed by the currency text.
                var quantityLabel = CreateLabel("LabelFourteen");
                quantityLabel.SetBinding(Label.TextProperty, new Binding("Quantity"));
                priceStack.Children.Add(quantityLabel);
                var priceLabel = CreateLabel("LabelFourteen");
                // "F2" always shows two decimals, so a Price of 12.5 displays as "12.50", with the
                // decimal separator taken from the current culture.
                priceLabel.SetBinding(Label.TextProperty, new Binding("Price", stringFormat: "{0:F2}"));
                priceStack.Children.Add(priceLabel);
                var priceMoneyLabel = CreateLabel("LabelFourteen");
                // The currency text is resolved once when the row is built and is not bound, so it
                // will not follow a later language change.
                priceMoneyLabel.Text = Translate("Travels_Confirmation_Text_Money");
                priceStack.Children.Add(priceMoneyLabel);
                grid.Children.Add(priceStack);

                var totalStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.EndAndExpand
                };
                Grid.SetRow(totalStack, 0);
                Grid.SetColumn(totalStack, 3);
                var totalLabel = CreateLabel("LabelFourteenBold");
                totalLabel.SetBinding(Label.TextProperty, new Binding("Total", stringFormat: "{0:F2}"));
                totalStack.Children.Add(totalLabel);
                var totalMoneyLabel = CreateLabel("LabelFourteenBold");
                totalMoneyLabel.Text = Translate("Travels_Confirmation_Text_Money");
                totalStack.Children.Add(totalMoneyLabel);
                grid.Children.Add(totalStack);

                // The cell is disabled so list rows do not react to taps or selection.
                return new ViewCell
                {
                    IsEnabled = false,
                    View = grid
                };
            }

            private static ExLabel CreateLabel(string styleKey)
            {
                var label = new ExLabel();
                // The cast lets a missing style key pass as null, which leaves the label with its
                // default style.
                label.Style = (Style)FindResource(styleKey);
                label.TextColor = (Color)FindResource("GreyBlack");
                return label;
            }

            private static string Translate(string key)
            {
                var translation = new StaffTranslateExtension { Text = key };
                // No service provider is passed, so the extension must produce its text from the
                // key alone.
                return (string)((IMarkupExtension)translation).ProvideValue(null);
            }

            private static object FindResource(string key)
            {
                object value = null;
                // The null-conditional leaves value null when there is no current application or
                // the key is not found.
                Application.Current?.Resources.TryGetValue(key, out value);
                return value;
            }
        }
    }
}
