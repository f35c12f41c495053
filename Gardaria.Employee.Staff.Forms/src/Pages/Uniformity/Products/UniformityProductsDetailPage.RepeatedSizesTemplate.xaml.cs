/*
 * Builds, in code, the list cell for one size option: a small rounded tile with a shadow, holding
 * a centred label. The label shows the bound item's Size, and the item's IsSelected value switches
 * the tile's background colour and the label's text colour through paired data triggers. Colours
 * come from the application resource dictionary when the template is loaded. The cell gets its own
 * name scope, so the inner stack layout can be found by name from the cell.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.Forms.Styles;
using Gardaria.Employee.Staff.Forms.Extensions;
using Gardaria.Employee.Forms.Controls.Common;
using Xamarin.Forms.PancakeView;
using Gardaria.Employee.Staff.Forms.Controls.Buttons;
using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Staff.Forms.Controls.HorizontalListView;
using Gardaria.Employee.Forms.Controls.Loading;
using Gardaria.Employee.Staff.Forms.TemplateSelectors;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Controls.Media;

namespace Gardaria.Employee.Staff.Forms.Pages.Uniformity.Products
{
    public partial class UniformityProductsDetailPage : BaseStaffPage
    {
        private sealed partial class SizeTileTemplate
        {
            /// <summary>
            /// Each call builds a new, independent ViewCell tree. Every cell is built this way, so
            /// any change here applies to every size tile in the list.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Only application-level resources are read, not page resources. Each key used
                // below must exist there. Keys cast to Color must also hold Color values, or
                // loading the template fails.
                ResourceDictionary resources = Application.Current.Resources;

                ViewCell viewCell = new ViewCell();

                // The border uses the same resource colour as the base background, and the 1-unit
                // padding leaves room for it. The fixed 65 by 45 size keeps all tiles the same
                // width whatever the text length.
                PancakeView view = new PancakeView
                {
                    BackgroundColor = (Color)resources["TabbTextMenuColor"],
                    Padding = new Thickness(1),
                    Margin = new Thickness(0, 5, 0, 5),
                    HeightRequest = 45,
                    WidthRequest = 65,
                    CornerRadius = 3,
                    Border = new Border
                    {
                        Color = (Color)resources["TabbTextMenuColor"],
                        Thickness = 1
                    },
                    Shadow = new DropShadow
                    {
                        Color = Color.Black,
                        Offset = new Point(2, 2),
                        BlurRadius = 3f
                    }
                };

                // The selected and unselected triggers form a pair. When IsSelected matches
                // neither value, for example a missing property, no setter applies and the tile
                // keeps the base colour set above.
                DataTrigger dataTrigger = new DataTrigger(typeof(ContentView))
                {
                    Binding = new Binding("IsSelected"),
                    Value = "True"
                };
                // While the item is selected, this setter replaces the base background with
                // GreyBlack. When the selection clears, the trigger's value is withdrawn and the
                // False trigger below takes over.
                dataTrigger.Setters.Add(new Setter
                {
                    Property = VisualElement.BackgroundColorProperty,
                    Value = resources["GreyBlack"]
                });
                view.Triggers.Add(dataTrigger);

                DataTrigger dataTrigger2 = new DataTrigger(typeof(ContentView))
                {
                    Binding = new Binding("IsSelected"),
                    Value = "False"
                };
                dataTrigger2.Setters.Add(new Setter
                {
                    Property = VisualElement.BackgroundColorProperty,
                    Value = resources["GreyMainTravels"]
                });
                view.Triggers.Add(dataTrigger2);

                StackLayout stackLayout = new StackLayout
                {
                    Spacing = 0,
                    Margin = new Thickness(5),
                    Orientation = StackOrientation.Vertical,
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    StyleId = "SLayoutSelectSizeHorizontal"
                };

                // The scope is attached to the cell, not the page, so each cell's registered name
                // resolves within that cell only and does not clash across rows.
                NameScope nameScope = new NameScope();
                NameScope.SetNameScope(viewCell, nameScope);
                ((INameScope)nameScope).RegisterName("SLayoutSelectSizeHorizontal", stackLayout);

                ExLabel label = new ExLabel
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // The binding path resolves against the cell's BindingContext, which is the list
                // item the cell displays.
                label.SetBinding(Label.TextProperty, new Binding("Size"));

                // White text on the dark selected background. Its unselected counterpart below
                // uses NavigationBarTextColor on the grey background.
                DataTrigger dataTrigger3 = new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("IsSelected"),
                    Value = "True"
                };
                dataTrigger3.Setters.Add(new Setter
                {
                    Property = Label.TextColorProperty,
                    Value = Color.White
                });
                label.Triggers.Add(dataTrigger3);

                DataTrigger dataTrigger4 = new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("IsSelected"),
                    Value = "False"
                };
                dataTrigger4.Setters.Add(new Setter
                {
                    Property = Label.TextColorProperty,
                    Value = resources["NavigationBarTextColor"]
                });
                label.Triggers.Add(dataTrigger4);

                // Nesting goes label, then stack layout, then tile, then cell. The cell's View
                // must be set before it is returned, or the row renders empty.
                stackLayout.Children.Add(label);
                view.Content = stackLayout;
                viewCell.View = view;
                return viewCell;
            }
        }
    }
}
