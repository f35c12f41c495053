/*
 * Contract for the shopping cart. The cart container, per-pax prices and basket items are settable
 * collections. Available, end-of-request and item points are read-only text.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.Models.Collections;
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;
using Gardaria.Employee.Staff.MVVM.Models.Uniformity;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Uniformity
{
    public interface IUniformityShoppingCartViewModel
    {
        ShoppingCartContainer ShoppingCartContainer { get; set; }
        MvxObservableCollection<RatePaxPrice> RatePaxPrices { get; set; }
        ObservableRangeCollection<ProductInBacketListItem> ProductsInBasket { get; set; }
        bool DescriptionIsVisible { get; set; }
        bool CanRequestOrder { get; }
        bool IsProductsEmpty { get; }
        string EmptyMessage { get; }
        string AvaliablePoints { get; }
        string EndRequestPoints { get; }
        string Points { get; }
        /// <summary>
        /// Per-item commands take a ProductInBacketListItem; opening detail and image preview are
        /// async, while raising or lowering quantity and deleting are synchronous.
        /// </summary>
        IMvxAsyncCommand<ProductInBacketListItem> CmdGoToProductDetail { get; }
        IMvxCommand<ProductInBacketListItem> CmdProductPlusQuantity { get; }
        IMvxCommand<ProductInBacketListItem> CmdProductLessQuantity { get; }
        IMvxCommand<ProductInBacketListItem> CmdProductDeleted { get; }
        IMvxAsyncCommand<ProductInBacketListItem> CmdProductImagePreview { get; }
        IMvxCommand CmdChangeDescriptionVisibility { get; }
        /// <summary>
        /// Going on to the request form is async and takes no parameter, unlike the per-item
        /// commands.
        /// </summary>
        IMvxAsyncCommand CmdGoToRequestOrder { get; }
    }
}
