/*
 * Builds, in code, the item views for the uniform shopping cart page: a draggable card cell for
 * each product in the basket and a read-only row cell for the cart summary. Each control binds its
 * data to the item it shows. Commands and the edit-enabled flag are read from ProductsListBasket's
 * BindingContext, and the tapped item is passed along as the command parameter. Resources are
 * looked up in the page's dictionary first and then in the application's. GetStaticResource serves
 * the basket card and indexes the application dictionary directly, while FindResource serves the
 * summary row and returns null when nothing matches.
 */
namespace Gardaria.Employee.Staff.Forms.Pages.Uniformity
{
    using FFImageLoading.Forms;
    using FFImageLoading.Svg.Forms;
    using Gardaria.Employee.Entities;
    using Gardaria.Employee.Forms.Behaviors.Animations;
    using Gardaria.Employee.Forms.Controls.Collections;
    using Gardaria.Employee.Forms.Controls.Common;
    using Gardaria.Employee.Forms.Enums;
    using Gardaria.Employee.Staff.Entities;
    using Gardaria.Employee.Staff.Forms.Extensions;
    using Gardaria.Employee.Staff.Forms.Pages.Base;
    using Gardaria.Employee.Staff.Uniformity.Api.Entities;
    using Xamarin.Forms;
    using Xamarin.Forms.PancakeView;
    using Xamarin.Forms.Xaml;

    public partial class UniformityShoppingCartPage : BaseStaffPage
    {
        #region data templates

        /// <summary>
        /// Lays out one basket card as a two-column grid: the 112x112 product image sits in an
        /// auto-width column, and the name, points and size, quantity stepper and delete icon share
        /// the star column that takes the remaining width. The grid is wrapped in a rounded,
        /// shadowed PancakeView inside a root grid. Data paths such as Attachment, ProductInBasket,
        /// LabelPoints and QuantityProduct resolve against the cell's own item.
        /// </summary>
        private DraggableViewCell CreateProductInBasketCell()
        {
            var productImage = new SvgCachedImageCustom
            {
                Aspect = Aspect.AspectFill,
                HeightRequest = 112,
                WidthRequest = 112
            };
            // The image comes from the raw bytes in Attachment.ByteArray, which the
            // ByteArrayToImageSourceConverter resource turns into something CachedImage can
            // display.
            productImage.SetBinding(CachedImage.SourceProperty, new Binding("Attachment.ByteArray", converter: (IValueConverter)GetStaticResource("ByteArrayToImageSourceConverter")));

            var imageFrame = new ShadowFrame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                CornerRadius = 5f,
                HasShadow = true,
                Padding = new Thickness(0),
                Content = productImage
            };
            imageFrame.SetValue(ShadowFrame.HasElevationProperty, false);
            // Tapping the image runs the list view model's CmdProductImagePreview, with this
            // cell's item as the parameter.
            imageFrame.GestureRecognizers.Add(CreateProductTapGesture("BindingContext.CmdProductImagePreview"));
            Grid.SetColumn(imageFrame, 0);

            var nameLabel = new ExLabel
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
                TextColor = (Color)GetStaticResource("FlightsHeaderTextColor"),
                Style = (Style)GetStaticResource("LabelEighteenBold")
            };
            // The name goes through StringCasesConverter with parameter "U", the same conversion
            // the summary row applies to Description.
            nameLabel.SetBinding(Label.TextProperty, new Binding("ProductInBasket.Name", converter: (IValueConverter)GetStaticResource("StringCasesConverter"), converterParameter: "U"));

            var pointsLabel = new ExLabel
            {
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 0, 0, 10),
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = (Color)GetStaticResource("FlightsHeaderTextColor"),
                Style = (Style)GetStaticResource("LabelEighteenBold")
            };
            pointsLabel.SetBinding(Label.TextProperty, new Binding("LabelPoints"));

            // The "size" caption is a translated string resolved once when the cell is built, not
            // a binding, so it keeps that text for the life of the cell.
            var sizeTitleLabel = new ExLabel
            {
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(15, 3, 0, 0),
                HorizontalTextAlignment = TextAlignment.End,
                Style = (Style)GetStaticResource("LabelFourteen"),
                Text = (string)((IMarkupExtension)new StaffTranslateExtension { Text = "Uniformity_Size_Label" }).ProvideValue(null)
            };

            var sizeLabel = new ExLabel
            {
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(15, 3, 0, 0),
                HorizontalTextAlignment = TextAlignment.End,
                Style = (Style)GetStaticResource("LabelFourteen")
            };
            sizeLabel.SetBinding(Label.TextProperty, new Binding("ProductInBasket.Size"));

            var pointsAndSizeLayout = new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            pointsAndSizeLayout.Children.Add(pointsLabel);
            pointsAndSizeLayout.Children.Add(sizeTitleLabel);
            pointsAndSizeLayout.Children.Add(sizeLabel);

            var lessQuantityImage = new SvgCachedImage
            {
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 29,
                WidthRequest = 29
            };
            // Only the minus button is tied to QuantityLessEnabledButton. One flag both disables
            // it and, through BoolToOpacityConverter, fades it, so its look matches whether it can
            // be tapped.
            lessQuantityImage.SetBinding(VisualElement.IsEnabledProperty, new Binding("QuantityLessEnabledButton"));
            lessQuantityImage.SetBinding(VisualElement.OpacityProperty, new Binding("QuantityLessEnabledButton", converter: (IValueConverter)GetStaticResource("BoolToOpacityConverter")));
            // Icon paths are read from the page itself (source: this), not from the item, so every
            // card shows the same minus, plus and delete icons.
            lessQuantityImage.SetBinding(CachedImage.SourceProperty, new Binding("ProductLessIcon", converter: (IValueConverter)GetStaticResource("StaffStringToImageSourceConverter"), source: this));
            lessQuantityImage.GestureRecognizers.Add(CreateProductTapGesture("BindingContext.CmdProductLessQuantity"));

            var quantityLabel = new ExLabel
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20, 0),
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = (Color)GetStaticResource("FlightsHeaderTextColor"),
                Style = (Style)GetStaticResource("LabelTwentyFourBold")
            };
            quantityLabel.SetBinding(Label.TextProperty, new Binding("QuantityProduct"));

            var plusQuantityImage = new SvgCachedImage
            {
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 29,
                WidthRequest = 29
            };
            plusQuantityImage.SetBinding(CachedImage.SourceProperty, new Binding("ProductPlusIcon", converter: (IValueConverter)GetStaticResource("StaffStringToImageSourceConverter"), source: this));
            // The plus and minus taps only forward the item to the view model commands; any change
            // to QuantityProduct reaches quantityLabel through its binding.
            plusQuantityImage.GestureRecognizers.Add(CreateProductTapGesture("BindingContext.CmdProductPlusQuantity"));

            var quantityLayout = new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Start
            };
            quantityLayout.Children.Add(lessQuantityImage);
            quantityLayout.Children.Add(quantityLabel);
            quantityLayout.Children.Add(plusQuantityImage);

            var deleteImage = new SvgCachedImage
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 24,
                WidthRequest = 24
            };
            deleteImage.SetBinding(CachedImage.SourceProperty, new Binding("DeleteIcon", converter: (IValueConverter)GetStaticResource("StaffStringToImageSourceConverter"), source: this));
            // Deleting is also a view model command that receives the item. The cell removes
            // nothing itself.
            deleteImage.GestureRecognizers.Add(CreateProductTapGesture("BindingContext.CmdProductDeleted"));

            var deleteLayout = new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            deleteLayout.Children.Add(deleteImage);

            var actionsLayout = new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Horizontal
            };
            actionsLayout.Children.Add(quantityLayout);
            actionsLayout.Children.Add(deleteLayout);

            var detailLayout = new StackLayout
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            detailLayout.Children.Add(nameLabel);
            detailLayout.Children.Add(pointsAndSizeLayout);
            detailLayout.Children.Add(actionsLayout);
            // Column 1 is the star column, so the details stretch while the image column stays at
            // its requested width.
            Grid.SetColumn(detailLayout, 1);

            var contentGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(12),
                ColumnSpacing = 15,
                BackgroundColor = Color.White
            };
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            contentGrid.Children.Add(imageFrame);
            contentGrid.Children.Add(detailLayout);

            var productView = new PancakeView
            {
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
                CornerRadius = new CornerRadius(10),
                Shadow = new DropShadow
                {
                    Color = Color.Black,
                    Offset = new Point(2, 2),
                    BlurRadius = 3f
                },
                Content = contentGrid
            };
            // When the list's IsProductEditableEnabled is false, the whole card is faded and
            // disabled. Both bindings read the list's context rather than the item, so all cards
            // switch together.
            productView.SetBinding(VisualElement.OpacityProperty, new Binding("BindingContext.IsProductEditableEnabled", converter: (IValueConverter)GetStaticResource("BoolToOpacityConverter"), source: ProductsListBasket));
            productView.SetBinding(VisualElement.IsEnabledProperty, new Binding("BindingContext.IsProductEditableEnabled", source: ProductsListBasket));

            var tappedBehavior = new ViewTappedButtonBehavior();
            // Tapping anywhere on the card opens the product detail, passing the item. The
            // behavior plays a scale animation up to 1.1 with duration value 50.
            tappedBehavior.SetBinding(ViewTappedButtonBehavior.CommandProperty, new Binding("BindingContext.CmdGoToProductDetail", source: ProductsListBasket));
            tappedBehavior.SetBinding(ViewTappedButtonBehavior.CommandParameterProperty, new Binding("."));
            tappedBehavior.SetValue(ViewTappedButtonBehavior.AnimationTypeProperty, AnimationType.Scale);
            tappedBehavior.SetValue(ViewTappedButtonBehavior.AnimationDurationProperty, 50);
            tappedBehavior.SetValue(ViewTappedButtonBehavior.ScaleInProperty, 1.1);
            productView.Behaviors.Add(tappedBehavior);

            var rootGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            rootGrid.Children.Add(productView);

            // The card is returned inside a DraggableViewCell so the list can host it as a
            // draggable row.
            return new DraggableViewCell
            {
                View = rootGrid
            };
        }

        /// <summary>
        /// Binds a tap gesture to a command found on ProductsListBasket. For example,
        /// "BindingContext.CmdProductDeleted" reads the list's BindingContext and then its
        /// CmdProductDeleted property. The "." parameter binding has no source, so it resolves to
        /// the binding context the recognizer inherits from its view, which is this cell's item.
        /// </summary>
        private TapGestureRecognizer CreateProductTapGesture(string commandPath)
        {
            var tapGesture = new TapGestureRecognizer();
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: ProductsListBasket));
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            return tapGesture;
        }

        /// <summary>
        /// Looks up a resource on the page first and then falls back to the application dictionary.
        /// The fallback uses the indexer, which throws KeyNotFoundException when the key is
        /// missing, so a misspelled key makes the basket cell fail when it is built instead of
        /// rendering without style. The casts at each call site also expect the resource to have
        /// the right type.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Builds the template for the read-only summary rows. The factory lambda runs for every
        /// row the list creates. The three star columns split the width 4:3:3; on a 400-unit-wide
        /// row that gives 160, 120 and 120. Each item must expose Description, Quantity,
        /// PriceDecimal and TotalDecimal.
        /// </summary>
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
                // Tail truncation keeps a long description on one line inside its 40% column
                // instead of pushing into the price column.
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
                // Format F0 prints the price with no decimals, so 12.6 shows as "13" and 12.4 as
                // "12". The translated points unit is placed next to it as a separate label.
                priceLabel.SetBinding(Label.TextProperty, new Binding("PriceDecimal", stringFormat: "{0:F0}"));
                priceStack.Children.Add(priceLabel);
                var priceUnitLabel = CreateCartLabel("LabelFourteen");
                // The unit text is fetched once for each row built, not bound, so it does not
                // follow a later change of language.
                priceUnitLabel.Text = Translate("Uniformity_ptos_label");
                priceStack.Children.Add(priceUnitLabel);
                grid.Children.Add(priceStack, 1, 0);

                var totalStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.End
                };
                // The total uses the bold style to stand apart from the unit price. It keeps the
                // same F0 formatting and points unit.
                var totalLabel = CreateCartLabel("LabelFourteenBold");
                totalLabel.SetBinding(Label.TextProperty, new Binding("TotalDecimal", stringFormat: "{0:F0}"));
                totalStack.Children.Add(totalLabel);
                var totalUnitLabel = CreateCartLabel("LabelFourteenBold");
                totalUnitLabel.Text = Translate("Uniformity_ptos_label");
                totalStack.Children.Add(totalUnitLabel);
                grid.Children.Add(totalStack, 2, 0);

                // The cell is created disabled, so summary rows take no input.
                return new ViewCell
                {
                    IsEnabled = false,
                    View = grid
                };
            });
        }

        /// <summary>
        /// Creates a summary-row label whose style and colour are looked up by key. The "as Style"
        /// cast leaves Style null when the key is missing or holds another type. GreyBlack is
        /// applied only when it resolves to a Color; otherwise the label keeps its default text
        /// colour, so a missing resource never throws here.
        /// </summary>
        private ExLabel CreateCartLabel(string styleKey)
        {
            var label = new ExLabel
            {
                Style = FindResource(styleKey) as Style
            };
            if (FindResource("GreyBlack") is Color color)
            {
                label.TextColor = color;
            }
            return label;
        }

        /// <summary>
        /// Uses the same page-then-application order as GetStaticResource but never throws. It
        /// returns null when Application.Current, its Resources or the key is missing, which is why
        /// the callers test the result with "as" and "is".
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

        /// <summary>
        /// Runs the translation markup extension directly, passing a null service provider. Any
        /// result that is not a string becomes null through the "as" cast, and the label is then
        /// left without text.
        /// </summary>
        private static string Translate(string key)
        {
            return ((IMarkupExtension)new StaffTranslateExtension { Text = key }).ProvideValue(null) as string;
        }

        #endregion data templates
    }
}
