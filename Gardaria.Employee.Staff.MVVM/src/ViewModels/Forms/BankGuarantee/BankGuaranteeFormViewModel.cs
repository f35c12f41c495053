/*
 * Loads a bank guarantee request form and submits the employee's answers. On load, it fetches the
 * employee's maximum guarantee data and a form definition from remote configuration, caps the
 * "amount" field with that maximum, and wraps the converted form in a validatable object with a
 * form-level rule. Generating adds identity and maximum-amount entries to the form results, saves
 * the amount and repayment period, then navigates to the generation screen with the form.
 * TryLoadBankGuaranteeForm must finish first, because generating reads both FormModel and
 * BankGuaranteMaxAmount. HTTP errors are turned into alerts chosen by status code and request
 * path.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Entities.Request;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Entities.Exceptions;
using Gardaria.Employee.MVVM.Models.Forms;
using Gardaria.Employee.MVVM.Models.RemoteConfig;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Validation;
using Gardaria.Employee.Staff.MVVM.IViewModels.Forms.BankGuarantee;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Forms.BankGuarantee
{
    public class BankGuaranteeFormViewModel : BaseStaffViewModel, IBankGuaranteeFormViewModel
    {
        /// <summary>
        /// Result keys filled in by GenerateBankGuarantee from the max-amount response.
        /// </summary>
        private const string max_amount = "max_amount";
        private const string first_name = "first_name";
        private const string last_name = "last_name";
        private const string nif = "nif";

        public ResponseBankGuaranteMaxAmount BankGuaranteMaxAmount { get; set; }

        private ValidatableObject<FormModel> _formModel;
        public ValidatableObject<FormModel> FormModel
        {
            get => _formModel;
            set => SetProperty(ref _formModel, value);
        }

        /// <summary>
        /// A current culture of "es" picks Description_ES and any other language picks
        /// Description_EN; with no form loaded the text is empty.
        /// </summary>
        public string FormDescription => (CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "es")
            ? FormModel?.Value?.Description_ES ?? string.Empty : FormModel?.Value?.Description_EN ?? string.Empty;

        public MvxNotifyTask LoadBankGuaranteeFormTask { get; set; }

        /// <summary>
        /// A new command is built on each read of the property, and it can always execute.
        /// </summary>
        public IMvxAsyncCommand CmdGenerateBankGuarantee => new MvxAsyncCommand(GenerateBankGuarantee, () => true);
        public IMvxAsyncCommand CmdGoToPrivacyPolicy => new MvxAsyncCommand(GoToPrivacyPolicy, () => true);

        public override Task InitializeAsync()
        {
            // InitializeAsync returns at once; the load runs inside an MvxNotifyTask so the view
            // can bind to its progress and outcome.
            LoadBankGuaranteeFormTask = MvxNotifyTask.Create(async () =>
            {
                await TryLoadBankGuaranteeForm();
            });

            return Task.CompletedTask;
        }

        public async Task TryLoadBankGuaranteeForm() {
            await TryRun(async () => {
                // Fetched first because SetMaxAmount needs it; a null response caps the amount at
                // zero.
                BankGuaranteMaxAmount = await _managementEmployee.GetMaxAmountForBankGuarantee(User.GetEmail());

                // Fetch and activate before GetAsync so the form is read from the newly activated
                // values.
                await _remoteConfigurationService.FetchAndActivateAsync();
                RemoteConfigForm remoteConfigForm = await _remoteConfigurationService.GetAsync<RemoteConfigForm>("CaixaBankGuaranteeForm");

                // The cap goes onto the raw remote definition before conversion, so the converted
                // FormModel already carries it.
                SetMaxAmount(remoteConfigForm, BankGuaranteMaxAmount?.GuaranteeMaxAmount ?? decimal.Zero, "amount");

                FormModel = new ValidatableObject<FormModel>
                {
                    Value = _remoteConfigConverter.ConvertRemoteConfigToFromModel(remoteConfigForm)
                };

                // Form-level rule whose message is shown when any field is invalid.
                FormModel.Validations.Add(new FormRule<FormModel>
                {
                    ValidationMessage = "El formulario es inválido, revise los campos incorrectos"
                });
            }, hasBusy: true);
            // Raised after TryRun so the description binding refreshes even when the load failed.
            RaisePropertiesChanged(new[] { nameof(FormDescription) });
        }

        public async Task GenerateBankGuarantee() {
            await TryRun(async () => {

                // Add throws on a duplicate key, so each entry is added only when missing; an
                // existing value is kept on repeated taps.
                if (!FormModel.Value.FormResults.ContainsKey(max_amount))
                    FormModel.Value.FormResults.Add(max_amount, BankGuaranteMaxAmount?.GuaranteeMaxAmount ?? decimal.Zero);

                if (!FormModel.Value.FormResults.ContainsKey(first_name))
                    FormModel.Value.FormResults.Add(first_name, BankGuaranteMaxAmount?.Name ?? string.Empty);

                if (!FormModel.Value.FormResults.ContainsKey(last_name))
                    FormModel.Value.FormResults.Add(last_name, BankGuaranteMaxAmount?.Surname ?? string.Empty);

                if (!FormModel.Value.FormResults.ContainsKey(nif))
                    FormModel.Value.FormResults.Add(nif, BankGuaranteMaxAmount?.IdLegal ?? string.Empty);

                // Saving comes before navigation, so an exception from the save ends the lambda
                // and the generation screen is not opened.
                await SaveBankGuaranteeForm();

                await _navigationService.Navigate<GenerateBankGuaranteeViewModel, FormModel>(FormModel.Value);

            }, hasBusy: true);
        }

        public async Task SaveBankGuaranteeForm() {
                // The amount may be a string or another type; "1234,5" becomes "1234.5", while a
                // decimal 1234.5 becomes "1234.5" through the invariant culture; both then parse
                // with the English culture.
                var amountFormat = FormModel.Value.FormResults["amount"] as string;
                var amount = amountFormat != null && amountFormat.Contains(",")
                    ? amountFormat.Replace(",", ".") : Convert.ToString(FormModel.Value.FormResults["amount"], CultureInfo.InvariantCulture);

                var bankGuaranteeFormRequest = new BankGuaranteeFormRequest
                {
                    IdMeta4 = BankGuaranteMaxAmount.IdMeta4,
                    Amount = Decimal.Parse(amount, CultureInfo.CreateSpecificCulture("EN")),
                    RepaymentPeriodInMonths = Int32.Parse((string)FormModel.Value.FormResults["time_limit"])
                };

                await _managementEmployee.SaveBankGuaranteeForm(bankGuaranteeFormRequest);
        }

        /// <summary>
        /// When the form has sections, only the sections receive the cap; only a form with no
        /// sections applies it to its top-level fields.
        /// </summary>
        private void SetMaxAmount(RemoteConfigForm remoteConfigForm, dynamic maxAmount,
           string nameCode) {
                if (remoteConfigForm.Sections.Count > 0)
                {
                    remoteConfigForm.Sections.ForEach(x => x.SetMaxAmount(maxAmount, nameCode));
                }
                else
                {
                    remoteConfigForm.Fields.ForEach(x => x.SetMaxAmount(maxAmount, nameCode));
                }
           }

        private async Task GoToPrivacyPolicy()
        {
            await _navigationService.Navigate<BankGuaranteePrivacyPolicyViewModel>();
        }

        /// <summary>
        /// Alerts are chosen by status code and by a fragment of the request path; an
        /// HttpClientApiException matching none of these pairs shows no alert and skips base
        /// handling.
        /// </summary>
        protected override void ProcessException(Exception ex)
        {
            if (ex is HttpClientApiException httpClientApiException)
            {
                if (httpClientApiException.StatusCode == HttpStatusCode.NotFound &&
                    httpClientApiException.Url.AbsolutePath.Contains("bankGuaranteeMaxAmount"))
                {
                    // The alert is raised on the main thread because ProcessException may run from
                    // a background continuation.
                    InvokeOnMainThread(async () => await _messageService.ShowAlert(Resources.AppResources.NotFound_Message_bankGuaranteeMaxAmount), true);
                }
                else if (httpClientApiException.StatusCode == HttpStatusCode.Conflict &&
                    httpClientApiException.Url.AbsolutePath.Contains("bankGuaranteeMaxAmount"))
                {
                    InvokeOnMainThread(async () => await _messageService.ShowAlert(Resources.AppResources.Conflict_Message_bankGuaranteeMaxAmount), true);
                }
                else if (httpClientApiException.StatusCode == HttpStatusCode.NotFound &&
                    httpClientApiException.Url.AbsolutePath.Contains("bankGuaranteeForm"))
                {
                    InvokeOnMainThread(async () => await _messageService.ShowAlert(Resources.AppResources.NotFound_Message_bankGuaranteeForm), true);
                }
                else if (httpClientApiException.StatusCode == HttpStatusCode.BadRequest &&
                    httpClientApiException.Url.AbsolutePath.Contains("bankGuaranteeForm"))
                {
                    InvokeOnMainThread(async () => await _messageService.ShowAlert(Resources.AppResources.BadRequest_Message_bankGuaranteeForm), true);
                }
                else if (httpClientApiException.StatusCode == HttpStatusCode.NotFound &&
                    httpClientApiException.Url.AbsolutePath.Contains("bankGuarantees"))
                {
                    InvokeOnMainThread(async () => await _messageService.ShowAlert(Resources.AppResources.NotFound_Message_bankGuarantees), true);
                }
            }else
            base.ProcessException(ex);
        }
    }
}
