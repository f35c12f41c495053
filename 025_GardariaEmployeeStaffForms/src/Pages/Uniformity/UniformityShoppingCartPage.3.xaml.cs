using System;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Staff.Entities.Extensions;
using Gardaria.Employee.Staff.Entities.Uniformity;
using Gardaria.Employee.Staff.Forms.DataTemplates.Uniformity;
using Gardaria.Employee.Staff.Forms.Extensions;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.Forms.Popups.Uniformity.Actions;
using Gardaria.Employee.Staff.Forms.ViewModels.Uniformity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Uniformity
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UniformityShoppingCartPage : BaseStaffPage
    {
        /// <summary>
        /// Set on each selection and read later by RemoveItem, which runs only when the popup fires
        /// MakeAction; holds the last row tapped.
        /// </summary>
        private IListStaffTemplate _itemSelected;

        async void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (e.CurrentSelection?.Count > 0)
                {
                    _itemSelected = e.CurrentSelection[0] as IListStaffTemplate;
                    var page = new UniformityOptionsBuyPopupAction()
                    {
                        MakeAction = RemoveItem
                    };
                    await ShowPopup(page);
                }
            }
            finally
            {
                // Setting SelectedItem to null raises SelectionChanged again with an empty
                // selection, which the Count check above skips.
                if (sender is CollectionView collectionView)
                {
                    // Clearing the selection in finally lets the same row be tapped again to raise
                    // SelectionChanged; it also runs if the popup throws.
                    collectionView.SelectedItem = null;
                }
            }
        }

        private async void RemoveItem()
        {
            // Only stock-backed cart items can be removed; a row whose IdProductStock is null is
            // silently ignored.
            if (BindingContext is UniformityShoppingCartViewModel model &&
                _itemSelected is UniformityTemplateItem itemSelected &&
                itemSelected.IdProductStock.HasValue)
            {
                // The full quantity of the row is passed, so the whole line is removed rather than
                // one unit.
                await model.RemoveUniformity(itemSelected.IdProductStock.Value, itemSelected.Quantity);
            }
        }

        async void OnOrderSend(object sender, EventArgs e)
        {
            if (BindingContext is UniformityShoppingCartViewModel viewModel)
            {
                await viewModel.ContinueAsync();
            }
        }

        private DataTemplate CreateShoppingCartItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

                var descriptionStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                var descriptionLabel = CreateCartLabel("LabelFourteen");
                descriptionLabel.SetBinding(Label.TextProperty,
                    new Binding("Description", converter: FindResource("StringCasesConverter") as IValueConverter, converterParameter: "U"));
                descriptionLabel.LineBreakMode = LineBreakMode.TailTruncation;
                descriptionStack.Children.Add(descriptionLabel);
                grid.Children.Add(descriptionStack, 0, 0);

                var priceStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.EndAndExpand
                };
                var quantityLabel = CreateCartLabel("LabelFourteen");
                quantityLabel.SetBinding(Label.TextProperty, new Binding("Quantity"));
                priceStack.Children.Add(quantityLabel);
                var priceLabel = CreateCartLabel("LabelFourteen");
                // F0 drops decimals, so 12.6 points shows as 13 under the current culture's
                // rounding.
                priceLabel.SetBinding(Label.TextProperty, new Binding("PriceDecimal", stringFormat: "{0:F0}"));
                priceStack.Children.Add(priceLabel);
                var priceUnitLabel = CreateCartLabel("LabelFourteen");
                priceUnitLabel.Text = Translate("Uniformity_ptos_label");
                priceStack.Children.Add(priceUnitLabel);
                grid.Children.Add(priceStack, 1, 0);

                var totalStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.End
                };
                var totalLabel = CreateCartLabel("LabelFourteenBold");
                totalLabel.SetBinding(Label.TextProperty, new Binding("TotalDecimal", stringFormat: "{0:F0}"));
                totalStack.Children.Add(totalLabel);
                var totalUnitLabel = CreateCartLabel("LabelFourteenBold");
                totalUnitLabel.Text = Translate("Uniformity_ptos_label");
                totalStack.Children.Add(totalUnitLabel);
                grid.Children.Add(totalStack, 2, 0);

                // Rows are disabled so the cell itself takes no tap.
                return new ViewCell
                {
                    IsEnabled = false,
                    View = grid
                };
            });
        }

        private ExLabel CreateCartLabel(string styleKey)
        {
            var label = new ExLabel
            {
                Style = FindResource(styleKey) as Style
            };
            // The colour is applied after the style, so GreyBlack overrides any TextColor the
            // style sets.
            if (FindResource("GreyBlack") is Color color)
            {
                label.TextColor = color;
            }
            return label;
        }

        /// <summary>
        /// Looks in the page's resources first, then the application's; returns null when neither
        /// holds the key or Application.Current is null.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
            {
                return appValue;
            }
            return null;
        }

        private static string Translate(string key)
        {
            // ProvideValue is called with a null service provider, so the extension must not
            // depend on it; a non-string result comes back as null.
            return ((IMarkupExtension)new StaffTranslateExtension { Text = key }).ProvideValue(null) as string;
        }
    }
}
