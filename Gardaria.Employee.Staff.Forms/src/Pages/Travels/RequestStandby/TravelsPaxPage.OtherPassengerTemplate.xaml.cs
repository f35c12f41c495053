/*
 * Builds in code the visual tree for one cell of the other-passengers grid and returns it wrapped
 * in a GridViewXamlCell. The root grid has four children that all share its single cell: an empty
 * placeholder, the existing-passenger layout, the add-new-passenger layout, and a tap layer. The
 * first three are shown or hidden by one converter applied to TypeOfBeneficiary, each with its own
 * parameter. Item fields bind through the cell's BindingContext, while image names and commands
 * come from elements found by name. Converters and styles come from FindResource and named sources
 * from FindReference, and both search parentValues.
 */
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.GridView;
using Gardaria.Employee.Staff.Forms.Extensions;
using Gardaria.Employee.Staff.Forms.Pages.Base;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby
{
    public partial class TravelsPaxPage : BaseStaffPage
    {
        private sealed partial class OtherPassengerTemplate
        {
            /// <summary>
            /// Creates every element, registers some names, then sets properties and bindings and
            /// nests children bottom-up, so each container is filled before it is added to its
            /// parent. The finished GridViewXamlCell is returned with rootGrid as its View.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var cell = new GridViewXamlCell();
                // The cell owns a fresh name scope, so the names registered below are local to
                // each built cell and do not clash between cells.
                INameScope nameScope = new NameScope();
                NameScope.SetNameScope(cell, nameScope);

                var rootGrid = new Grid();
                var emptyLayout = new StackLayout();
                var extendedLayout = new StackLayout();
                var extendedGrid = new Grid();
                var passengerCircleGrid = new Grid();
                var passengerTypeLayout = new StackLayout();
                var svgCachedImagePaxPassengerCircle = new SvgCachedImage();
                var sGLayoutCicleYellow = new StackLayout();
                var gLayoutCicleYellow = new Grid();
                var sLayoutCicleYellowSolvedStrangeBehaviour = new StackLayout();
                var svgCachedImagePaxHasBeneficiary = new SvgCachedImage();
                var layoutNewStrangeBehaviour = new StackLayout();
                var svgCachedImageNewTag = new SvgCachedImage();
                var lblPaxName = new ExLabel();
                var addNewPaxLayout = new StackLayout();
                var addNewPaxGrid = new Grid();
                var newPassengerCircle = new Grid();
                var newPassengerLayout = new StackLayout();
                var svgCachedImageNewPax = new SvgCachedImage();
                var lblAddNewPax = new ExLabel();
                var otherPassengersLayout = new StackLayout();
                var otherPassengersTap = new TapGestureRecognizer();

                // Only these four layouts are registered by name; the other elements stay
                // anonymous.
                RegisterName(nameScope, "SGLayoutCicleYellow", sGLayoutCicleYellow);
                RegisterName(nameScope, "GLayoutCicleYellow", gLayoutCicleYellow);
                RegisterName(nameScope, "SLayoutCicleYellowSolvedStrangeBehaviour", sLayoutCicleYellowSolvedStrangeBehaviour);
                RegisterName(nameScope, "LayoutNewStrangeBehaviour", layoutNewStrangeBehaviour);

                rootGrid.SetValue(VisualElement.BackgroundColorProperty, Color.White);

                // The same converter drives the visibility of emptyLayout, extendedLayout and
                // addNewPaxLayout; only the converter parameter differs. This lets a single
                // TypeOfBeneficiary value pick which layer is shown.
                emptyLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("TypeOfBeneficiary",
                    converter: (IValueConverter)FindResource("OtherPassengerCellTypeToVisibilityConverter"),
                    converterParameter: "BeneficiaryPassengerEmpty"));
                // With no row or column definitions on rootGrid, every child lands in cell (0,0).
                // These options centre the placeholder within that shared cell.
                emptyLayout.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
                emptyLayout.SetValue(View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand);
                rootGrid.Children.Add(emptyLayout);

                extendedLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("TypeOfBeneficiary",
                    converter: (IValueConverter)FindResource("OtherPassengerCellTypeToVisibilityConverter"),
                    converterParameter: "BeneficiaryPassengerExtended"));
                // Star rows split the height 7:3 with no spacing. For example, a 100-unit cell
                // gives 70 to the passenger circle row and 30 to the name row.
                extendedGrid.SetValue(Grid.RowSpacingProperty, 0.0);
                extendedGrid.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
                extendedGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(7, GridUnitType.Star) });
                extendedGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3, GridUnitType.Star) });
                extendedGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                passengerCircleGrid.SetValue(Grid.RowProperty, 0);
                passengerCircleGrid.SetValue(Grid.ColumnProperty, 0);
                passengerCircleGrid.SetValue(View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand);
                passengerCircleGrid.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);

                passengerTypeLayout.SetValue(StackLayout.SpacingProperty, 0.0);
                passengerTypeLayout.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
                passengerTypeLayout.SetValue(View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand);
                svgCachedImagePaxPassengerCircle.SetValue(VisualElement.HeightRequestProperty, 61.0);
                svgCachedImagePaxPassengerCircle.SetValue(VisualElement.WidthRequestProperty, 61.0);
                // The passenger-type icon takes its source from the item's PassengerTypeSelection,
                // converted to an image source.
                svgCachedImagePaxPassengerCircle.SetBinding(CachedImage.SourceProperty, new Binding("PassengerTypeSelection",
                    converter: (IValueConverter)FindResource("StaffObjectToStringAndStringToImageSourceConverter")));
                passengerTypeLayout.Children.Add(svgCachedImagePaxPassengerCircle);
                passengerCircleGrid.Children.Add(passengerTypeLayout);

                // sGLayoutCicleYellow is added to passengerCircleGrid after passengerTypeLayout,
                // so it overlays the 61-unit type icon. Its 74-unit check image is slightly larger
                // and centred on top.
                sGLayoutCicleYellow.SetValue(StackLayout.SpacingProperty, 0.0);
                sGLayoutCicleYellow.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
                sGLayoutCicleYellow.SetValue(View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand);
                gLayoutCicleYellow.SetValue(View.VerticalOptionsProperty, LayoutOptions.StartAndExpand);
                gLayoutCicleYellow.SetValue(View.HorizontalOptionsProperty, LayoutOptions.StartAndExpand);

                sLayoutCicleYellowSolvedStrangeBehaviour.SetValue(StackLayout.SpacingProperty, 0.0);
                sLayoutCicleYellowSolvedStrangeBehaviour.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
                sLayoutCicleYellowSolvedStrangeBehaviour.SetValue(View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand);
                // The check overlay and the "new" tag both bind to IsBeneficiarySelected, so they
                // appear and disappear together.
                svgCachedImagePaxHasBeneficiary.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBeneficiarySelected"));
                svgCachedImagePaxHasBeneficiary.SetValue(VisualElement.HeightRequestProperty, 74.0);
                svgCachedImagePaxHasBeneficiary.SetValue(VisualElement.WidthRequestProperty, 74.0);
                // The image name comes from the element registered as "this" in an ancestor name
                // scope, not from the item. The string converter then turns it into an image
                // source.
                svgCachedImagePaxHasBeneficiary.SetBinding(CachedImage.SourceProperty, new Binding("PaxCircleWithCheckImage",
                    converter: (IValueConverter)FindResource("StaffStringToImageSourceConverter"),
                    source: FindReference("this")));
                sLayoutCicleYellowSolvedStrangeBehaviour.Children.Add(svgCachedImagePaxHasBeneficiary);
                gLayoutCicleYellow.Children.Add(sLayoutCicleYellowSolvedStrangeBehaviour);

                layoutNewStrangeBehaviour.SetValue(StackLayout.SpacingProperty, 0.0);
                // EndAndExpand pushes the tag layout to the bottom of gLayoutCicleYellow, below
                // the check circle.
                layoutNewStrangeBehaviour.SetValue(View.VerticalOptionsProperty, LayoutOptions.EndAndExpand);
                layoutNewStrangeBehaviour.SetValue(View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand);
                svgCachedImageNewTag.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBeneficiarySelected"));
                svgCachedImageNewTag.SetValue(View.VerticalOptionsProperty, LayoutOptions.EndAndExpand);
                svgCachedImageNewTag.SetValue(VisualElement.HeightRequestProperty, 15.0);
                svgCachedImageNewTag.SetValue(VisualElement.WidthRequestProperty, 35.0);
                svgCachedImageNewTag.SetBinding(CachedImage.SourceProperty, new Binding("PaxNewTagImage",
                    converter: (IValueConverter)FindResource("StaffStringToImageSourceConverter"),
                    source: FindReference("this")));
                layoutNewStrangeBehaviour.Children.Add(svgCachedImageNewTag);
                gLayoutCicleYellow.Children.Add(layoutNewStrangeBehaviour);
                sGLayoutCicleYellow.Children.Add(gLayoutCicleYellow);
                passengerCircleGrid.Children.Add(sGLayoutCicleYellow);
                extendedGrid.Children.Add(passengerCircleGrid);

                lblPaxName.SetBinding(Label.TextProperty, new Binding("FullName"));
                lblPaxName.SetValue(Grid.RowProperty, 1);
                lblPaxName.SetValue(Grid.ColumnProperty, 0);
                lblPaxName.SetValue(View.MarginProperty, new Thickness(2.0));
                // PassengerNameNotSelected is the base style. The DataTrigger below replaces it
                // with PassengerNameSelected while IsBeneficiarySelected matches, and the base
                // style returns when the trigger stops matching.
                lblPaxName.Style = (Style)FindResource("PassengerNameNotSelected");
                lblPaxName.Triggers.Add(new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("IsBeneficiarySelected"),
                    Value = "True",
                    Setters =
                    {
                        new Setter
                        {
                            Property = VisualElement.StyleProperty,
                            Value = FindResource("PassengerNameSelected")
                        }
                    }
                });
                extendedGrid.Children.Add(lblPaxName);
                extendedLayout.Children.Add(extendedGrid);
                rootGrid.Children.Add(extendedLayout);

                // This layer is shown for the add-new-passenger cell type, through the same
                // converter used by the other two layers.
                addNewPaxLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("TypeOfBeneficiary",
                    converter: (IValueConverter)FindResource("OtherPassengerCellTypeToVisibilityConverter"),
                    converterParameter: "BeneficiaryPassengerAddNewPax"));
                addNewPaxGrid.SetValue(Grid.RowSpacingProperty, 0.0);
                addNewPaxGrid.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
                // The opacity reads CanAddPassenger from the view model of the element named
                // OtherPassengersList, not from the item. Only opacity is tied to it here; the tap
                // layer is bound separately.
                addNewPaxGrid.SetBinding(VisualElement.OpacityProperty, new Binding("BindingContext.CanAddPassenger",
                    converter: (IValueConverter)FindResource("BoolToOpacityConverter"),
                    source: FindReference("OtherPassengersList")));
                addNewPaxGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(7, GridUnitType.Star) });
                addNewPaxGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3, GridUnitType.Star) });
                addNewPaxGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                newPassengerCircle.SetValue(Grid.RowProperty, 0);
                newPassengerCircle.SetValue(Grid.ColumnProperty, 0);
                newPassengerCircle.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
                newPassengerCircle.SetValue(View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand);
                newPassengerLayout.SetValue(StackLayout.SpacingProperty, 0.0);
                newPassengerLayout.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
                newPassengerLayout.SetValue(View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand);
                svgCachedImageNewPax.SetValue(VisualElement.HeightRequestProperty, 61.0);
                svgCachedImageNewPax.SetValue(VisualElement.WidthRequestProperty, 61.0);
                // The placeholder avatar also takes its image name from the element named "this".
                svgCachedImageNewPax.SetBinding(CachedImage.SourceProperty, new Binding("ProfileNewPassengerImage",
                    converter: (IValueConverter)FindResource("StaffStringToImageSourceConverter"),
                    source: FindReference("this")));
                newPassengerLayout.Children.Add(svgCachedImageNewPax);
                newPassengerCircle.Children.Add(newPassengerLayout);
                addNewPaxGrid.Children.Add(newPassengerCircle);

                // The text is resolved once, when the template is built, and is assigned rather
                // than bound. It does not change afterwards unless the cell is rebuilt.
                lblAddNewPax.Text = (string)((IMarkupExtension)new StaffTranslateExtension
                {
                    Text = "Travels_Add_New_Pax"
                }).ProvideValue(null);
                lblAddNewPax.SetValue(View.MarginProperty, new Thickness(2.0));
                lblAddNewPax.SetValue(Grid.RowProperty, 1);
                lblAddNewPax.SetValue(Grid.ColumnProperty, 0);
                lblAddNewPax.Style = (Style)FindResource("LabelNewPassenger");
                addNewPaxGrid.Children.Add(lblAddNewPax);
                addNewPaxLayout.Children.Add(addNewPaxGrid);
                rootGrid.Children.Add(addNewPaxLayout);

                // The command lives on the OtherPassengersList element's BindingContext, so every
                // cell routes taps to the same list-level command.
                otherPassengersTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.CmdSelectedOtherPassengers",
                    source: FindReference("OtherPassengersList")));
                // The "." path passes the cell's own data item as the command parameter, which
                // tells the command which passenger was tapped.
                otherPassengersTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                otherPassengersLayout.GestureRecognizers.Add(otherPassengersTap);
                // otherPassengersLayout is added last, so it is drawn above the other three
                // layers. With the default Fill options it spans the whole cell and carries the
                // tap gesture.
                rootGrid.Children.Add(otherPassengersLayout);

                cell.View = rootGrid;
                return cell;
            }

            /// <summary>
            /// Registers the element in the given scope, so FindByName can resolve it later.
            /// </summary>
            private static void RegisterName(INameScope nameScope, string name, Element element)
            {
                nameScope.RegisterName(name, element);
                // An existing StyleId is kept. Only an unset one is filled with the registered
                // name.
                if (element.StyleId == null)
                {
                    element.StyleId = name;
                }
            }

            /// <summary>
            /// Returns the first value stored under the key. Each entry of parentValues is checked
            /// in the order it is enumerated, and entries that are not VisualElements or that have
            /// no Resources are skipped.
            /// </summary>
            private object FindResource(string key)
            {
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                    {
                        return value;
                    }
                }

                // Application-level resources are the fallback when no parent defines the key.
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                {
                    return appValue;
                }

                // A missing key yields null. The callers cast the result straight to
                // IValueConverter or Style.
                return null;
            }

            /// <summary>
            /// Searches the name scope attached to each entry of parentValues, in enumeration
            /// order. Entries without a scope are skipped.
            /// </summary>
            private object FindReference(string name)
            {
                foreach (var parent in parentValues)
                {
                    if (parent is BindableObject bindable && NameScope.GetNameScope(bindable) is INameScope scope)
                    {
                        var found = scope.FindByName(name);
                        if (found != null)
                        {
                            // The first scope that knows the name wins, so a nearer or earlier
                            // scope shadows later ones with the same name.
                            return found;
                        }
                    }
                }

                // An unknown name yields null, which then becomes the Binding's source.
                return null;
            }
        }
    }
}
