using Xamarin.Forms;
using Gardaria.Employee.Staff.Forms.Pages.Base;

namespace Gardaria.Employee.Staff.Forms.Pages.Uniformity.Orders
{
    public partial class UniformityOrdersPage : BaseStaffPage
    {
        public UniformityOrdersPage()
        {
            // Navigation page properties are set before InitializeComponent so the navigation bar
            // is prepared before the layout is loaded from the xaml.
            InitializeNavigationPageProperties();

            // Initialize the component from the xaml page
            InitializeComponent();
            // Each row is an order cell, built by CreateOrdersItemTemplate.
            OrdersListView.ItemTemplate = CreateOrdersItemTemplate();
        }
        
        //Background                
        public string UniformityOrdersBackgroundImage => "expenses-tasks-home.svg";

        //Buttons
        public string FilterButton => "filtre.svg";
        /// <summary>
        /// These properties return SVG file names that the layout binds to.
        /// </summary>
        public string BackButton => "menu-back.svg";

        //Img
        public string ForwardImage => "forward-booking.svg";
        public string HaveFilters => "oval_amarillo.svg";
    }
}
