/*
 * Sets up a Xamarin.Forms detail page. The page exposes fixed image file names as read-only
 * properties. Its constructor sets the navigation properties, hides the navigation bar, loads the
 * XAML and then calls LoadDataTemplate, in that order.
 */
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;



namespace Gardaria.Employee.Staff.Forms.Pages.Uniformity.Products
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UniformityProductsDetailPage : BaseStaffPage
    {
        #region Variables

        /// <summary>
        /// Page icons
        /// </summary>
        public string BadgeIcon => "oval_amarillo.svg";
        /// <summary>
        /// Each icon property returns a constant file name on every read, so every caller gets the
        /// same string.
        /// </summary>
        public string BasketIcon => "carrito.svg";
        public string BackIcon => "menu-back.svg";
        public string InfoIcon => "info_1.svg";
        public string CloseIcon => "close_1.svg";
        public string DryCleaningInfoIcon => "dry_cleaning_info.jpg";

        #endregion

        public UniformityProductsDetailPage()
        {
            // Inicializo las propiedades de navegación
            InitializeNavigationPageProperties();

            // Passing this applies the setting to this page only.
            NavigationPage.SetHasNavigationBar(this, false);

            // LoadDataTemplate must run after InitializeComponent, so that the elements defined in
            // XAML already exist when it is called.
            InitializeComponent();
            // The heights' rows, built by LoadDataTemplate.
            LoadDataTemplate();
        }
    }
}
