/*
 * Contract exposing LoadUrl both as a plain task and as a bindable MvxNotifyTask.
 */
using MvvmCross.ViewModels;
using System.Threading.Tasks;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Forms.BankGuarantee
{
    public interface IBankGuaranteePrivacyPolicyViewModel
    {
        MvxNotifyTask LoadUrlTask { get; set; }
        Task LoadUrl();
    }
}
