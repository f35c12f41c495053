/*
 * Contract for a product detail screen. The product item, its sizes and images, the category and
 * description visibility are settable, while reference, description, points and name are read-only
 * text. Two MvxNotifyTask members expose loading of the product and of the shopping cart container
 * so a view can bind to their state.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.Staff.MVVM.Models.Uniformity;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Uniformity
{
    public interface IUniformityProductsDetailViewModel
    {
        ProductListItem ProductListItem { get; set; }
        MvxObservableCollection<SizeListItem> Sizes { get; set; }
        MvxObservableCollection<AttachmentFile> ProductsImages { get; set; }
        CategoryResponse Category { get; set; }
        bool DescriptionIsVisible { get; set; }

        string RefNumber { get; }
        string Description { get; }
        string Points { get; }
        string ProductName { get; }

        /// <summary>
        /// Size selection and the description toggle are synchronous; adding to the cart and image
        /// preview are async.
        /// </summary>
        IMvxCommand<SizeListItem> CmdSizeItemSelected { get; }
        IMvxCommand CmdChangeDescriptionVisibility { get; }
        IMvxAsyncCommand CmdAddProductToShoopingCart { get; }
        IMvxAsyncCommand<AttachmentFile> CmdProductImagePreview { get; }

        MvxNotifyTask LoadProductByIdTask { get; }
        MvxNotifyTask LoadShoppingCartContainerTask { get; }
    }
}
