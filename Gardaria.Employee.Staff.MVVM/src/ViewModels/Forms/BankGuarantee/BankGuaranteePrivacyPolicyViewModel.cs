/*
 * Fetches an HTML privacy policy page, choosing Spanish or English by the current culture, and
 * exposes it as an HtmlWebViewSource for a web view. InitializeAsync calls LoadUrl once, and
 * setting HtmlSource notifies the bound view.
 */
using System.Threading.Tasks;
using HtmlAgilityPack;
using MvvmCross;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.MVVM.IViewModels.Forms.BankGuarantee;
using Gardaria.Employee.Api.Contracts;
using Xamarin.Forms;
using System.Globalization;
using System.Text;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Forms.BankGuarantee
{
    public class BankGuaranteePrivacyPolicyViewModel : BaseWebViewViewModel, IBankGuaranteePrivacyPolicyViewModel
    {
        protected readonly IEmployeeApiConfiguration _employeeApiConfiguration;

        public MvxNotifyTask LoadUrlTask { get; set; }

        private HtmlWebViewSource _htmlSource;
        public HtmlWebViewSource HtmlSource
        {
            get { return _htmlSource; }
            set { SetProperty(ref _htmlSource, value); }
        }

        public BankGuaranteePrivacyPolicyViewModel()
        {
            _employeeApiConfiguration = Mvx.IoCProvider.Resolve<IEmployeeApiConfiguration>();
        }

        public override async Task InitializeAsync()
        {
            await LoadUrl();
        }

        public async Task LoadUrl()
        {
            HtmlWeb web = new HtmlWeb() { OverrideEncoding = Encoding.UTF8 };
            // Only a Spanish culture gives "ES"; any other language, such as fr-FR, falls back to
            // "EN".
            string lang = CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "es" ? "ES" : "EN";
            // The configured URL is a format string, and the language code is its first argument.
            string url = string.Format(_employeeApiConfiguration.StaticContentCaixaBankGuaranteePrivacyPolicy, lang);

            // HtmlWeb.Load downloads synchronously, so the calling thread waits for the page.
            // OverrideEncoding makes it decode the page as UTF-8.
            HtmlDocument doc = web.Load(url);

            // The web view gets the whole parsed document serialized back to HTML.
            HtmlSource = new HtmlWebViewSource() { Html = doc.DocumentNode.OuterHtml };

            await Task.FromResult(0);
        }
    }
}
