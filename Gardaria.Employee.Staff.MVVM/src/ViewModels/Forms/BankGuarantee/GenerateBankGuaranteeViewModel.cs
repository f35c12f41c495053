/*
 * Turns a completed form, passed in through navigation, into a bank guarantee page shown in the
 * web view. Prepare stores the form and sets the page title. LoadUser fetches the staff user only
 * when no NIF is loaded yet. LoadUrl downloads the HTML template from the configured static
 * content address. PrepareDocument reads the ordered variable list from remote config and then
 * inserts the form's results into the HTML.
 */
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using MvvmCross;
using MvvmCross.ViewModels;
using Gardaria.Employee.Api.Contracts;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.MVVM.Converters;
using Gardaria.Employee.MVVM.Models.Forms;
using Gardaria.Employee.MVVM.Models.RemoteConfig;
using Gardaria.Employee.MVVM.ViewModels.Base;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Entities.DataModel;
using Gardaria.Employee.Staff.MVVM.IViewModels.Forms.BankGuarantee;
using Gardaria.Employee.Staff.Resources;
using System.Text;
using System.Collections.Generic;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Forms.BankGuarantee
{
    /// <summary>
    /// Builds the bank guarantee document from a completed form passed in through navigation.
    /// </summary>
    public class GenerateBankGuaranteeViewModel : BaseUserWebViewViewModel, IGenerateBankGuaranteeViewModel, IMvxViewModel<FormModel>
    {
        protected readonly IEmployeeApiConfiguration _employeeApiConfiguration;
        protected readonly IRemoteConfigConverter _remoteConfigConverter;

        /// <summary>
        /// Set only in Prepare, so it stays null if Prepare was never called;
        /// PrepareDocumentFromForm then inserts nothing.
        /// </summary>
        private FormModel _inputParameter;

        public GenerateBankGuaranteeViewModel()
        {
            _employeeApiConfiguration = Mvx.IoCProvider.Resolve<IEmployeeApiConfiguration>();
            _remoteConfigConverter = Mvx.IoCProvider.Resolve<IRemoteConfigConverter>();
        }

        public void Prepare(FormModel parameter)
        {
            _inputParameter = parameter;
            ExportableWebViewPageTitle = AppResources.BankGuarantee_Page_Title;
        }

        public override async Task LoadUser()
        {
            // A user with a NIF already loaded is reused, which avoids fetching the staff user
            // again.
            if (this.User?.StaffData?.NIF != null)
            {
                return;
            }

            this.User = await this.GetUser(this.User, UserRoleEnum.Staff);
        }

        public override void LoadUrl()
        {
            // OverrideEncoding makes the downloaded page decode as UTF-8, whatever encoding the
            // response declares.
            HtmlWeb web = new HtmlWeb() { OverrideEncoding = Encoding.UTF8 };
            this.Url = _employeeApiConfiguration.StaticContentCaixaBankGuarantee;

            // The download is synchronous. Each call replaces Document with a fresh copy of the
            // template.
            this.Document = web.Load(this.Url);
        }

        public override async Task PrepareDocument()
        {
            // Fetch and activate first so the variable list read next reflects the current remote
            // config.
            await _remoteConfigurationService.FetchAndActivateAsync();
            var remoteConfigModel = await _remoteConfigurationService.GetAsync<RemoteConfigHtmlVariables>(
                "CaixaBankGuaranteeConfigVariables");

            // Variables are applied in ascending Order, so placeholder substitution follows that
            // sequence.
            this.HtmlVariables = remoteConfigModel.Variables.OrderBy(x => x.Order).ToList();

            // HtmlVariables is assigned before this call, so the variable list is already in place
            // when the form values are inserted.
            PrepareDocumentFromForm();
        }

        public void PrepareDocumentFromForm()
        {
            var formResult = _inputParameter;
            // A null form skips the insertion, and the loaded template is kept as it is.
            if (formResult != null)
            {
                InsertValuesToHtml(formResult.FormResults);
            }
        }
    }
}
