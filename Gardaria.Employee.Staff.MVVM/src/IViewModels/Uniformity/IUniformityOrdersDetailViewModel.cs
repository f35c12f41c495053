using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Uniformity
{
    /// <summary>
    /// Contract for the detail of one uniform order, where it can be cancelled, edited or its
    /// delivery confirmed depending on its status.
    /// </summary>
    public interface IUniformityOrdersDetailViewModel
    {
        OrderResponse Order { get; set; }
        bool IsCancelButtonVisible { get; }
        bool IsDeliveryConfirmationButtonVisible { get; }
        bool IsEditableOrderVisible { get; }
        IMvxCommand CmdDeliveryConfirmation { get; }
        IMvxCommand CmdCancelOrder { get; }
        IMvxCommand CmdEditOrder { get; }
        MvxNotifyTask LoadOrderByIdTask { get; }
    }
}
