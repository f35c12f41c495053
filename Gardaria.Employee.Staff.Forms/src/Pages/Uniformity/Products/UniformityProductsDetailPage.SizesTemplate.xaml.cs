/*
 * Builds in code the item template of the ListSizes list, so that each row is a ViewCell with a
 * rounded, bordered, shadowed frame around a centered label showing the item's Height. Data
 * triggers bound to the item's IsSelected swap the frame background and label text color between
 * page colors. Every color is looked up through PageResource, which checks the page dictionary
 * before the application one. LoadDataTemplate needs ListSizes to be set before it runs.
 */
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Gardaria.Employee.Staff.Forms.Pages.Uniformity.Products
{
    public partial class UniformityProductsDetailPage : BaseStaffPage
    {
		/// <summary>
		/// A resource of the page's styles (UniformityStyle and what it merges), else of the
		/// application, as the page's XAML finds its static resources.
		/// </summary>
		private object PageResource(string key) => Resources.TryGetValue(key, out var value) ? value : Application.Current.Resources[key];

		/// <summary>
		/// Loads the data template.
		/// </summary>
		private void LoadDataTemplate()
        {
            // The factory runs once for each cell the list creates, so every cell gets its own
            // frame, label, stack and name scope rather than sharing views between rows.
            ListSizes.ItemTemplate = new DataTemplate(() =>
            {
                var view = new ViewCell();
                
                // The fixed BackgroundColor is only the starting value. The IsSelected triggers
                // below override it once the cell's binding context supplies true or false.
                var pancake = new Xamarin.Forms.PancakeView.PancakeView
                {
                    BackgroundColor = (Color)PageResource("TabbTextMenuColor"),
                    Padding = 1,
                    Margin = new Thickness(0, 5, 0, 5),
                    HeightRequest = 45,
                    WidthRequest = 65,
                    CornerRadius = new CornerRadius(3),
                    Border = new Xamarin.Forms.PancakeView.Border()
                    {
                        Color = (Color)PageResource("TabbTextMenuColor"),
                        Thickness = 1
                    },
                    Shadow = new Xamarin.Forms.PancakeView.DropShadow()
                    {
                        Color = new Color(0, 0, 0, 1),
                        Offset = new Point(2, 2),
                        BlurRadius = 3
                    },
                    Triggers =
                    {
                        new DataTrigger(typeof(ContentView))
                        {
                            // Binds to the row item, which is the cell's binding context. The two
                            // triggers cover both states, so the color goes back when a row is
                            // deselected.
                            Binding = new Binding("IsSelected"),
                            Value = "True",
                            Setters = {
                                new Setter { Property = VisualElement.BackgroundColorProperty,
                                    Value = PageResource("GreyBlack") }
                            }
                        },
                        new DataTrigger(typeof(ContentView))
                        {
                            Binding = new Binding("IsSelected"),
                            Value = "False",
                            Setters = {
                                new Setter { Property = VisualElement.BackgroundColorProperty,
                                    Value = PageResource("GreyMainTravels") }
                            }
                        }
                    }
                };

                // The label mirrors the frame triggers: it shows white text on the selected
                // background and the navigation bar text color otherwise.
                var label = new Gardaria.Employee.Forms.Controls.Common.ExLabel
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                    VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                    Triggers =
                    {
                        new DataTrigger(typeof(Label))
                        {
                            Binding = new Binding("IsSelected"),
                            Value = "True",
                            Setters = {
                                        new Setter { Property = Label.TextColorProperty, Value = Color.White }
                                    }
                        },
                        new DataTrigger(typeof(Label))
                        {
                            Binding = new Binding("IsSelected"),
                            Value = "False",
                            Setters = {
                                            new Setter { Property = Label.TextColorProperty, Value = PageResource("NavigationBarTextColor") }
                                        }
                        }
                    }
                };
                // The text comes from the item's Height property, so a row shows, for example,
                // "42" when its item has Height 42.
                label.SetBinding(Label.TextProperty, new Binding("Height"));

                // The StyleId matches the name registered below, so the stack can be found either
                // way.
                var stack = new StackLayout
                {
                    StyleId = "SLayoutSelectHeightHorizontal",
                    Spacing = 0,
                    Margin = new Thickness(5),
                    Orientation = StackOrientation.Vertical,
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Children =
                    {
                        label
                    }
                };

                // A fresh scope per cell lets every row register the same name without a
                // duplicate-name clash.
                var nameScope = new NameScope();
                // Attaching the scope to the cell makes name lookups from that cell resolve to its
                // own stack rather than to another row's.
                NameScope.SetNameScope(view, nameScope);
                ((INameScope)nameScope).RegisterName("SLayoutSelectHeightHorizontal", stack);

                // The frame holds only the stack, and the stack holds only the label.
                pancake.Content = stack;
                view.View = pancake;
                // The list hosts the returned cell as the row's view.
                return view;
            });
        }
    }
}
