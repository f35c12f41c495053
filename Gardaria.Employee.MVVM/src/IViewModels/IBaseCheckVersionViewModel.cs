/*
 * View model contract that exposes the version check as an awaitable method and as a notify-task
 * for binding.
 */
using MvvmCross.ViewModels;
using System.Threading.Tasks;

namespace Gardaria.Employee.MVVM.IViewModels
{
    public interface IBaseCheckVersionViewModel
    {
        Task TryCheckVersion();

        MvxNotifyTask LoadCkeckVersionTask { get; set; }
    }
}
