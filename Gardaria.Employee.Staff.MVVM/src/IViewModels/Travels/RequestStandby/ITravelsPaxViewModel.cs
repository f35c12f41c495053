/*
 * Contract for choosing passengers from two read-only lists, beneficiaries and other passengers,
 * with a total amount string and a continue command.
 */
using MvvmCross.Commands;
using System.Collections.ObjectModel;
using Gardaria.Employee.Staff.MVVM.Models;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Travels.RequestStandby
{
    public interface ITravelsPaxViewModel
    {
        ObservableCollection<BeneficiaryExtended> Beneficiaries { get; }
        ObservableCollection<BeneficiaryExtended> OtherPassengers { get; }
        string TotalAmount { get; }
        /// <summary>
        /// Both selection commands are synchronous and take the tapped BeneficiaryExtended as their
        /// parameter.
        /// </summary>
        IMvxCommand<BeneficiaryExtended> CmdSelectBeneficiaries { get; }
        IMvxCommand<BeneficiaryExtended> CmdSelectedOtherPassengers { get; }
        IMvxAsyncCommand CmdContinue { get; }
    }
}
