/*
 * Contract for the product catalogue. It holds categories in an MvxObservableCollection and
 * products in an ObservableRangeCollection, with settable spinners and read-only empty state and
 * points text. Async commands open product detail, select a category, refresh and page. Loading of
 * products and categories is exposed as settable MvxNotifyTask members.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.Models.Collections;
using Gardaria.Employee.Staff.MVVM.Models.Uniformity;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Uniformity
{
    public interface IUniformityProductsViewModel
    {
        MvxObservableCollection<CategoryListItem> Categories { get; set; }
        ObservableRangeCollection<ProductListItem> Products { get; set; }
        bool ShowFooterSpinner { get; set; }
        bool ShowPullRefreshSpinner { get; set; }

        bool IsProductsEmpty { get; }
        string EmptyMessage { get; }
        string FormattedAvailabilityPoints { get; }
        IMvxAsyncCommand<ProductListItem> CmdGoToProductDetail { get; }
        /// <summary>
        /// Receives the tapped CategoryListItem, so switching category goes through this command.
        /// </summary>
        IMvxAsyncCommand<CategoryListItem> CmdCategorySelected { get; }
        IMvxAsyncCommand CmdPullToRefresh { get; }
        IMvxAsyncCommand CmdFetchNextPage { get; }

        MvxNotifyTask LoadProductsTask { get; set; }
        MvxNotifyTask LoadCategoriesTask { get; set; }
    }
}
