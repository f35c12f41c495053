/*
 * Builds the holidays list page, whose list view gets an item template built in code after the
 * XAML loads. Each row is a HolidaysCell whose properties are bound to that row's item, several
 * through converters looked up first in the page's resources and then in the application's.
 */
using MvvmCross.Forms.Presenters.Attributes;
using Gardaria.Employee.Staff.Forms.Controls.Cells;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PancakeView = Xamarin.Forms.PancakeView;

namespace Gardaria.Employee.Staff.Forms.Pages.Holidays
{
    [MvxContentPagePresentation(WrapInNavigationPage = false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HolidaysListPage : BaseStaffPage
    {
        #region Constructor

        public HolidaysListPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates HolidaysListView and the page
            // resources that the template's converter lookups read.
            HolidaysListView.ItemTemplate = CreateHolidaysItemTemplate();
        }

        #endregion

        #region Templates

        private DataTemplate CreateHolidaysItemTemplate()
        {
            // The factory runs for each created row, so every row gets its own cell, and the
            // binding paths resolve against that row's item.
            return new DataTemplate(() =>
            {
                var holidaysCell = new HolidaysCell();
                holidaysCell.SetBinding(HolidaysCell.NameProperty, "HolidaysRange");
                holidaysCell.SetBinding(HolidaysCell.HolidayStatusProperty, "Holiday.Status");
                holidaysCell.SetBinding(HolidaysCell.DateProperty, "Description");
                holidaysCell.SetBinding(HolidaysCell.StatusProperty,
                    new Binding("Holiday.Status", converter: FindConverter("HolidaysStateToFormattedStringConverter")));
                holidaysCell.SetBinding(HolidaysCell.ImageStatusProperty,
                    new Binding("IconState", converter: FindConverter("StaffStringToImageSourceConverter")));
                holidaysCell.SetBinding(HolidaysCell.QuantityProperty,
                    new Binding("QuantityPair", converter: FindConverter("HolidaysDaysToFormattedStringConverter")));
                // Set rather than bound, so every row renders as it would for a non-approver.
                holidaysCell.SetValue(HolidaysCell.IsApproverUserProperty, false);
                holidaysCell.SetBinding(HolidaysCell.HolidayOwnerNameProperty, "HolidaysOwnerName");

                return new ViewCell
                {
                    Height = 80d,
                    View = holidaysCell
                };
            });
        }

        private IValueConverter FindConverter(string key)
        {
            // Page resources win over application resources with the same key, and a found value
            // that is not an IValueConverter yields null instead of falling back.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value as IValueConverter;

            return Application.Current?.Resources[key] as IValueConverter;
        }

        #endregion
    }
}
