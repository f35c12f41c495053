/*
 * Builds, in code, the list cell that shows one crew member on the flight crew page: a grid of
 * label pairs wrapped in a ViewCell. Each pair is a horizontal stack holding a translated title
 * and a value label bound to a property of the cell's binding context. Styles are looked up by key
 * through the entries of parentValues, then the current application's resources, and construction
 * throws if any named style is absent from both.
 */
using System.Collections.Generic;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Notify.Forms.Extensions;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Flights
{
    public partial class FlightListCrewPage : BaseNotifyPage
    {
        private sealed partial class CrewCellTemplate
        {
            internal object LoadDataTemplate()
            {
                var grid = new Grid();
                grid.Style = (Style)FindStaticResource("FlightListCrewListViewFlightContainerStyle");
                // Three equal-height rows.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                // Columns split 4:6, so the left column gets 40% of the width and the right 60%.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(6, GridUnitType.Star) });

                // Row 1 holds only the base in column 0, so row 1, column 1 stays empty.
                grid.Children.Add(CreateField(0, 0, "FlightListCrew_ID", "CrewId"));
                grid.Children.Add(CreateField(0, 1, "FlightListCrew_NAME", "Name"));
                grid.Children.Add(CreateField(1, 0, "FlightListCrew_BASE", "Base"));
                grid.Children.Add(CreateField(2, 0, "FlightListCrew_POS", "Rank"));
                grid.Children.Add(CreateField(2, 1, "FlightListCrew_DHC", "IsPositional"));

                // The grid becomes the cell's view and the cell is returned as a plain object.
                var cell = new ViewCell();
                cell.View = grid;
                return cell;
            }

            private StackLayout CreateField(int row, int column, string titleKey, string valuePath)
            {
                var layout = new StackLayout { Orientation = StackOrientation.Horizontal };
                Grid.SetRow(layout, row);
                Grid.SetColumn(layout, column);

                var title = new ExLabel();
                title.Text = Translate(titleKey);
                title.Style = (Style)FindStaticResource("FlightListCrew_Label_Key_Style");
                layout.Children.Add(title);

                var value = new ExLabel();
                // The binding has no source, so valuePath resolves against whatever binding
                // context the cell receives.
                value.SetBinding(Label.TextProperty, valuePath);
                value.Style = (Style)FindStaticResource("FlightListCrew_Label_Value_Style");
                layout.Children.Add(value);

                return layout;
            }

            private static string Translate(string key)
            {
                // Runs the translate markup extension directly with a null service provider and
                // casts its result to string.
                return (string)((IMarkupExtension)new NotifyTranslateExtension { Text = key }).ProvideValue(null);
            }

            private object FindStaticResource(string key)
            {
                object resource;
                // Entries are searched in order and the first match wins.
                foreach (object parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out resource))
                        return resource;
                    if (parent is ResourceDictionary dictionary && dictionary.TryGetValue(key, out resource))
                        return resource;
                    if (parent is Application application && application.Resources != null && application.Resources.TryGetValue(key, out resource))
                        return resource;
                }

                // Reached only when no entry of parentValues holds the key.
                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out resource))
                    return resource;

                // A missing style key fails the whole cell build instead of leaving the label
                // unstyled.
                throw new KeyNotFoundException("StaticResource not found for key " + key);
            }
        }
    }
}
