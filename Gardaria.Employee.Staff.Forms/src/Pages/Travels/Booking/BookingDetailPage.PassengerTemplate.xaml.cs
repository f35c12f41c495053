/*
 * Sets the passengers list's row template so each item shows as a disabled row: a small user icon
 * followed by the item's bound name and surname, side by side.
 */
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Enums;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.Booking
{
    public partial class BookingDetailPage : BaseStaffPage
    {
        #region METHODS

        void AddPassengersListViewBehaviour()
        {
            // This replaces any template already set, and the factory runs for each row created,
            // so no two rows share views.
            this.PassengersListView.ItemTemplate = new DataTemplate(() => 
            {
                var paxIcon = new SvgImage();
                // The icon is resolved from the Staff resource assembly, using the file name set
                // below.
                paxIcon.SetValue(SvgImage.SvgAssemblyProperty, ResourceAssembly.Staff);
                paxIcon.HeightRequest = 15;
                paxIcon.WidthRequest = 15;
                paxIcon.SetValue(SvgImage.SvgNameProperty, "user.svg");

                var paxNameCell = new ExLabel();
                // If the item has no Name property, the binding fails quietly and the label stays
                // empty.
                paxNameCell.SetBinding(Label.TextProperty, "Name");
                paxNameCell.SetDynamicResource(Label.TextColorProperty, "GreyBlack");
                // Dynamic resources follow later changes to these dictionary keys.
                paxNameCell.SetDynamicResource(VisualElement.StyleProperty, "LabelFourteen");

                var paxSurnameCell = new ExLabel();
                paxSurnameCell.SetBinding(Label.TextProperty, "Surname");
                paxSurnameCell.SetDynamicResource(Label.TextColorProperty, "GreyBlack");
                paxSurnameCell.SetDynamicResource(VisualElement.StyleProperty, "LabelFourteen");

                var paxNameSurnameLayout = new StackLayout();
                paxNameSurnameLayout.Orientation = StackOrientation.Horizontal;
                // A 20-unit left margin indents the whole row.
                paxNameSurnameLayout.Margin = new Thickness(20, 0, 0, 0);
                paxNameSurnameLayout.VerticalOptions = LayoutOptions.Center;
                paxNameSurnameLayout.Children.Add(paxIcon);
                paxNameSurnameLayout.Children.Add(paxNameCell);
                paxNameSurnameLayout.Children.Add(paxSurnameCell);

                var paxNameSurnameCell = new ViewCell();
                // A disabled cell keeps rows from being tapped or selected.
                paxNameSurnameCell.IsEnabled = false;
                paxNameSurnameCell.View = paxNameSurnameLayout;

                return paxNameSurnameCell;
            });
        }

        #endregion
    }
}
