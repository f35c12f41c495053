/*
 * Builds the row template for the uniform orders list. Each row is an 80-unit ViewCell wrapping a
 * UniformityOrdersCell whose properties bind to the item's fields, three of them through
 * converters. Converters are found by key in the page resources first, then in the application
 * resources.
 */
using Gardaria.Employee.Staff.Forms.Controls.Cells;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Uniformity.Orders
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UniformityOrdersPage : BaseStaffPage
	{
        private DataTemplate CreateOrdersItemTemplate()
        {
            // The factory runs once per created cell, so each row gets its own cell and bindings,
            // and the converter lookup repeats for each one.
            return new DataTemplate(() =>
            {
                var orderCell = new UniformityOrdersCell();
                orderCell.SetBinding(UniformityOrdersCell.RefNumberProperty, new Binding("ReferenceNumber"));
                orderCell.SetBinding(UniformityOrdersCell.DateProperty, new Binding("RequestDate"));
                orderCell.SetBinding(UniformityOrdersCell.StatusProperty,
                    new Binding("Order.Status", converter: FindConverter("UniformityStateToFormattedStringConverter")));
                orderCell.SetBinding(UniformityOrdersCell.ImageStatusProperty,
                    new Binding("IconState", converter: FindConverter("StaffStringToImageSourceConverter")));
                orderCell.SetBinding(UniformityOrdersCell.PointsProperty,
                    new Binding("PointsPair", converter: FindConverter("PointsToFormattedStringConverter")));

                return new ViewCell
                {
                    Height = 80d,
                    View = orderCell
                };
            });
        }

        private IValueConverter FindConverter(string key)
        {
            // Page resources win over application resources with the same key. A non-converter
            // value under the key yields null and stops the search.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value as IValueConverter;

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as IValueConverter;

            // A null converter leaves the bound value unconverted.
            return null;
        }
    }
}
