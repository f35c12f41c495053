using Gardaria.Employee.Services.Validation;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.MVVM.Models.Uniformity;
using Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Uniformity
{
	/// <summary>
    /// Uniformity Request Order Form Page
    /// </summary>
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class UniformityRequestOrderFormPage : BaseStaffPage
	{
        /// <summary>
        /// Constructor
        /// </summary>
        public UniformityRequestOrderFormPage ()
		{
            // Navigation page properties are set before InitializeComponent, so they are in place
            // before the XAML content is built.
            InitializeNavigationPageProperties();
            Gardaria.Employee.Forms.Pages.Base.MvxBaseNavigationPage.SetHasShadow(this, true);
            InitializeComponent();
        }

        /// <summary>
        /// Expose HeaderLeft icon
        /// </summary>
        public string HeaderLeftImage => "info.svg";
        /// <summary>
        /// Svg file names exposed as properties so the XAML can bind header icons to them.
        /// </summary>
        public string SectionHeaderRightSvgIcon => "roundCheckBoxOkEnabled.svg";
        public string InfoDaysIcon => "icono_info.svg";

        /// <summary>
        /// The jacket and badge delivery picked reaches the view model through its setter, which
        /// shows the home address fields when they are sent home.
        /// </summary>
        private void OnVestAndBadgeDeliveryPicked(object sender, System.EventArgs e)
        {
            if (ViewModel is UniformityRequestOrderFormViewModel form && ((Picker)sender).SelectedItem is DeliveryOption picked)
            {
                form.SelectedVestAndBadgeBaseDelivery = new ValidatableObject<DeliveryOption> { Value = picked };
            }
        }
    }
}
