/*
 * Contract for the bank guarantee form. FormModel wraps the form in a ValidatableObject and
 * BankGuaranteMaxAmount holds the maximum-amount response. Loading and saving are exposed as plain
 * tasks beside a bindable load task and the generate and privacy commands.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.MVVM.Models.Forms;
using Gardaria.Employee.Services.Validation;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Forms.BankGuarantee
{
    public interface IBankGuaranteeFormViewModel
    {
        ResponseBankGuaranteMaxAmount BankGuaranteMaxAmount { get; set; }
        string FormDescription { get; }
        ValidatableObject<FormModel> FormModel { get; set; }
        MvxNotifyTask LoadBankGuaranteeFormTask { get; set; }
        IMvxAsyncCommand CmdGenerateBankGuarantee { get; }
        IMvxAsyncCommand CmdGoToPrivacyPolicy { get; }
        Task TryLoadBankGuaranteeForm();
        Task SaveBankGuaranteeForm();
    }
}
