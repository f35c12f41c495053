/*
 * Contract for the order confirmation screen. The order request, shopping cart and per-pax price
 * collection are settable. Title, total, points text and the comments and pilot flags are
 * read-only, with commands to go home and to generate a PDF of the order.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Request;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Uniformity
{
    public interface IUniformityOrderComfirmationViewModel
    {
        OrderRequest Order { get; set; }
        ShoppingCartContainer ShoppingCartContainer { get; set; }
        MvxObservableCollection<RatePaxPrice> RatePaxPrices { get; set; }
        string TitleConfirmationPage { get; }
        string Total { get; }
        string EndPoints { get; }
        bool HaveComments { get; }
        bool IsPilot { get; }
        IMvxAsyncCommand CmdGoToUniformityHome { get; }
        IMvxAsyncCommand CmdGeneratePDFOrder { get; }
    }
}
