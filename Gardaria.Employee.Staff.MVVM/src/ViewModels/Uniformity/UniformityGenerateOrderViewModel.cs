/*
 * Builds an order document from a web page and, for pilot orders, turns it into a PDF that is
 * saved to the back office. Prepare stores the confirmation container and sets the page title to
 * the order number. LoadUrl downloads the HTML template into Document. PrepareDocument then reads
 * remote HTML variables, sets the cart's full name, writes the order values into the document, and
 * starts the PDF step when the container asks for it. IsSavingPdfBusy is shared across these steps
 * and is cleared when the load fails, when no PDF is needed, and in both PDF callbacks.
 */
using HtmlAgilityPack;
using MvvmCross;
using MvvmCross.ViewModels;
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Contracts;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.MVVM.Models.RemoteConfig;
using Gardaria.Employee.MVVM.Services;
using Gardaria.Employee.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.MVVM.IViewModels.Uniformity;
using Gardaria.Employee.Staff.MVVM.Models.Uniformity;
using Gardaria.Employee.Staff.Resources;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity
{
    public class UniformityGenerateOrderViewModel : BaseUserWebViewViewModel, IUniformityGenerateOrderViewModel, IMvxViewModel<ConfirmationContainer>
    {
        #region Properties
        protected readonly IEmployeeApiConfiguration _employeeApiConfiguration;
        protected readonly IManagementUniformity _managementUniformity;
        protected readonly IPlatformService _platformService;
        /// <summary>
        /// Raised by the confirmation screen for pilots and lowered by whichever path ends the PDF
        /// work.
        /// </summary>
        private bool _isSavingPdfBusy;

        public bool IsSavingPdfBusy
        {
            get => _isSavingPdfBusy;
            set => SetProperty(ref _isSavingPdfBusy, value);
        }
        #endregion 

        #region Constructor
        public UniformityGenerateOrderViewModel() : base()
        {
            _employeeApiConfiguration = Mvx.IoCProvider.Resolve<IEmployeeApiConfiguration>();
            _managementUniformity = Mvx.IoCProvider.Resolve<IManagementUniformity>();
            _platformService = Mvx.IoCProvider.Resolve<IPlatformService>();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Set in Prepare and read by PrepareDocument, so Prepare must run first or PrepareDocument
        /// dereferences a null container.
        /// </summary>
        private ConfirmationContainer _inputParameter;
        public void Prepare(ConfirmationContainer container)
        {
            _inputParameter = container;
            ExportableWebViewPageTitle = container.OrderResultResponse.OrderNumber;
        }
        public async override Task LoadUser()
        {
            // Skips the fetch when the current user already has a NIF; otherwise it loads the user
            // in the pilot role.
            if (User?.StaffData?.NIF != null)
                return;

            User = await GetUser(User, UserRoleEnum.Pilot);
        }
        public override void LoadUrl()
        {
            try
            {
                // UTF-8 is forced so the page is decoded the same way whatever encoding the server
                // declares.
                var web = new HtmlWeb()
                {
                    OverrideEncoding = Encoding.UTF8,
                };

                Url = _employeeApiConfiguration.StaticContentUniformtityOrder;

                // Document holds the parsed template that PrepareDocument later fills and
                // SaveAndSendPDFtoBackOffice turns into a PDF.
                Document = web.Load(Url);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.StackTrace);
                // A failed load clears the busy flag so the screen does not stay in its saving
                // state.
                IsSavingPdfBusy = false;
            }
        }
        public async override Task PrepareDocument()
        {
            // Fetch and activate first so the variable list read next reflects the latest remote
            // values. The list is then sorted by Order, and each missing name part falls back to a
            // fixed word. GetOrderResults pairs the values with the sorted variables before they
            // are written into the document.
            await _remoteConfigurationService.FetchAndActivateAsync();

            // Get the HTML var to change
            var htmlVariables = await _remoteConfigurationService.GetAsync<RemoteConfigHtmlVariables>("PilotOrderConfigVariables");

            // Order the variables.
            HtmlVariables = htmlVariables.Variables
                .OrderBy(x => x.Order)
                .ToList();

            // Put the name and surname in the container
            _inputParameter.ShoppingCartContainer.UniformityContainer.FullName = $"{User?.Name ?? "nombre"} {User?.Surname ?? "apellidos"}";

            // Get the collection key-value
            var orderResults = _inputParameter.GetOrderResults(HtmlVariables);

            // Zip the values with orderResults and the HMTL vars
            InsertValuesToHtml(orderResults);

            // The PDF is made only when all three hold: sending was asked, the user is a pilot,
            // and the order is not vest-and-badge only; any other case just clears the busy flag.
            if (_inputParameter.SendPDFToBackOffice && _inputParameter.ShoppingCartContainer.UniformityContainer.IsPilot && !_inputParameter.OnlyVestAndBadgeOrder)
            {
                await TryRun(async () =>
                {
                    // This call hands HTMLToPDF its callbacks and returns without waiting for
                    // them, so the lambda ends at once and IsSavingPdfBusy, not the TryRun busy
                    // state, marks the real end of the PDF work.
                    SaveAndSendPDFtoBackOffice(_inputParameter.OrderResultResponse.OrderNumber, _inputParameter.ShoppingCartContainer.UniformityContainer.UserId);

                    await Task.FromResult(0);
                },
                hasBusy: true);
            }
            else
            {
                IsSavingPdfBusy = false;
            }
        }

        protected void SaveAndSendPDFtoBackOffice(string orderNumber, string userId)
        {
            // The name is the order number plus the local date, so order A1 gives
            // A1-dd-MM-yyyy.pdf filled with today's day, month and year.
            string fileName = $"{orderNumber}-{DateTime.Now:dd-MM-yyyy}.pdf";

            // The whole current document, with the values already inserted, is the PDF source; the
            // outcome comes back through one of the two callbacks.
            _platformService.HTMLToPDF(
                html: Document.DocumentNode.OuterHtml,
                fileName: fileName,
                PDFHandleTaskOk: async (pdfData) =>
                {
                    try
                    {
                        // Any exception from saving is caught here, so the user sees the failure
                        // message instead of the error escaping the callback.
                        await _managementUniformity.SavePilotPdfOrder(pdfData, fileName, userId, orderNumber);

                        _snackBarService.ShowSnack(AppResources.Uniformity_Order_Detail_Save_Pdf_Message);
                    }
                    catch (Exception)
                    {
                        // A send that fails is told as a PDF not saved, as when printing fails.
                        _snackBarService.ShowSnack(AppResources.Uniformity_Order_Detail_KO_Pdf_Message);
                    }
                    // Runs after both success and a caught failure, ending the saving state either
                    // way.
                    IsSavingPdfBusy = false;
                },
                PDFHandleTaskCancel: async () =>
                {
                    _snackBarService.ShowSnack(AppResources.Uniformity_Order_Detail_KO_Pdf_Message);
                    // A cancelled conversion also ends the saving state, after showing the same
                    // failure message.
                    IsSavingPdfBusy = false;

                    await Task.FromResult(0);
                });
        }
        #endregion 
    }
}
