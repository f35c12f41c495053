/*
 * Contract for the uniformity home: a settable shopping cart container, a read-only badge count
 * and an async command that opens the cart.
 */
using MvvmCross.Commands;
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Uniformity
{
    public interface IUniformityMainViewModel
    {
        ShoppingCartContainer ShoppingCartContainer { get; set; }
        int ShoppingCartBadge { get; }
        IMvxAsyncCommand CmdGoToShoppingCart { get; }
    }
}
