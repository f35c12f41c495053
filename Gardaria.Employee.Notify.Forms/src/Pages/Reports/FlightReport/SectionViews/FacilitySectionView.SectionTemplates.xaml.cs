/*
 * Builds the list cell for a numeric facility entry: a ViewCell holding a number wheel picker
 * whose value and errors bind two-way to the item's NumberValue, while its enabled state and
 * focus-lost command come from an element named "View". FindByName resolves that element by
 * checking the cell's own name scope first, then the scopes of nearby objects and parentValues.
 * LoadDataTemplate must attach the name scope to the cell before FindByName is called, since
 * lookups start from that scope.
 */
namespace Gardaria.Employee.Notify.Forms.Pages.Reports.FlightReport.SectionViews
{
    public partial class FacilitySectionView : Xamarin.Forms.ContentView
    {
        private sealed partial class SectionTemplates
        {
            internal sealed partial class NumberCellTemplate
            {
                internal object LoadDataTemplate()
                {
                    Xamarin.Forms.ViewCell cell = new Xamarin.Forms.ViewCell();
                    // The scope is attached to the cell so later name lookups start here; nothing
                    // is registered in it in this method.
                    Xamarin.Forms.Internals.NameScope nameScope = new Xamarin.Forms.Internals.NameScope();
                    Xamarin.Forms.Internals.NameScope.SetNameScope(cell, nameScope);

                    Gardaria.Employee.Forms.Controls.Material.MaterialNumberWheelPicker picker = new Gardaria.Employee.Forms.Controls.Material.MaterialNumberWheelPicker();

                    // Two-way, so a wheel change writes straight back into NumberValue.Value on
                    // the item.
                    picker.SetBinding(Gardaria.Employee.Forms.Controls.Material.MaterialNumberWheelPicker.SelectedNumberProperty,
                        new Xamarin.Forms.Binding("NumberValue.Value", Xamarin.Forms.BindingMode.TwoWay));
                    picker.SetBinding(Gardaria.Employee.Forms.Controls.Material.Base.BaseMaterialControl.ErrorsProperty,
                        new Xamarin.Forms.Binding("NumberValue.Errors", Xamarin.Forms.BindingMode.TwoWay));
                    // Editing follows the CanEditFacility flag on the found element's
                    // BindingContext, not on the item itself.
                    picker.SetBinding(Xamarin.Forms.VisualElement.IsEnabledProperty,
                        new Xamarin.Forms.Binding("BindingContext.CanEditFacility", source: FindByName("View", nameScope, picker, cell)));
                    picker.SetBinding(Xamarin.Forms.VisualElement.IsVisibleProperty,
                        new Xamarin.Forms.Binding("IsVisible"));
                    picker.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.FillAndExpand);
                    picker.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.Start);
                    // The wheel offers whole numbers from 1 through 80.
                    picker.SetValue(Gardaria.Employee.Forms.Controls.Material.MaterialNumberWheelPicker.FromProperty, 1);
                    picker.SetValue(Gardaria.Employee.Forms.Controls.Material.MaterialNumberWheelPicker.ToProperty, 80);
                    picker.SetBinding(Gardaria.Employee.Forms.Controls.Material.Base.BaseMaterialControl.PlaceholderProperty,
                        new Xamarin.Forms.Binding("Title"));
                    // The command path climbs from the found element to its parent's
                    // BindingContext, and runs when focus leaves the picker.
                    picker.SetBinding(Gardaria.Employee.Forms.Controls.Material.Base.BaseMaterialControl.OnFocusLostCommandProperty,
                        new Xamarin.Forms.Binding("Parent.BindingContext.OnChangeCommand", source: FindByName("View", nameScope, picker, cell)));

                    cell.View = picker;
                    return cell;
                }

                private object FindByName(string name, Xamarin.Forms.Internals.INameScope scope, params object[] nearest)
                {
                    object element = scope.FindByName(name);
                    if (element != null)
                        return element;

                    // Candidates keep the caller's objects first, then parentValues, so the
                    // nearest scope wins; for example, picker and cell plus three parent values
                    // give five slots searched in that order.
                    object[] candidates = new object[nearest.Length + parentValues.Length];
                    nearest.CopyTo(candidates, 0);
                    parentValues.CopyTo(candidates, nearest.Length);

                    foreach (object candidate in candidates)
                    {
                        // Objects that are not bindable are skipped.
                        if (candidate is Xamarin.Forms.BindableObject bindable)
                        {
                            Xamarin.Forms.Internals.INameScope candidateScope = Xamarin.Forms.Internals.NameScope.GetNameScope(bindable);
                            // Candidates without a name scope yield null here and the search moves
                            // on.
                            element = candidateScope?.FindByName(name);
                            if (element != null)
                                return element;
                        }
                    }

                    // Null when no scope knows the name.
                    return null;
                }
            }
        }

        private sealed partial class SectionTemplate
        {
            internal object[] parentValues;
            internal FacilitySectionView root;
        }
    }
}
