/*
 * Shows the bank guarantee privacy policy as a modal page that is not wrapped in a navigation
 * page.
 */
using MvvmCross.Forms.Presenters.Attributes;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Pages.Forms.BankGuarantee
{
    [MvxModalPresentation(WrapInNavigationPage = false)]
    public partial class BankGuaranteePrivacyPolicyPage : BaseStaffPage
    {
        public BankGuaranteePrivacyPolicyPage()
        {
            // Runs before InitializeComponent, so the base page's navigation settings are applied
            // before the XAML content loads.
            InitializeNavigationPageProperties();
            InitializeComponent();
        }
    }
}
