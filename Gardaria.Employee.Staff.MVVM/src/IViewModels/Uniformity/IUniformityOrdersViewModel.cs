/*
 * Contract for the uniformity orders list. It holds the container, the summary response, a paged
 * list of order items and settable spinner and filter flags. It also exposes read-only derived
 * text for the range and the pending and available points. Async commands create an order, open an
 * item, refresh, fetch the next page and open filters.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;
using Gardaria.Employee.Staff.MVVM.Models.Uniformity;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Uniformity
{
    public interface IUniformityOrdersViewModel
    {
        UniformityContainer UniformityContainer { get; set; }
        UniformitySummaryResponse UniformitySummary { get; set; }
        MvxObservableCollection<OrderListItem> Orders { get; set; }
        bool ShowFooterSpinner { get; set; }
        bool IsLoadingSummaryInfo { get; set; }
        bool ShowPullRefreshSpinner { get; set; }
        bool HaveFilters { get; set; }

        /// <summary>
        /// From here on every member is read-only, unlike the settable state above.
        /// </summary>
        bool IsOrdersEmpty { get; }
        string EmptyMessage { get; }
        string Range { get; }
        string FormattedPendingPoints { get; }
        string FormattedAvailabilityPoints { get; }
        bool CanRequestOrder { get; }
        IMvxAsyncCommand CmdCreateNewOrderCommand { get; }
        /// <summary>
        /// Receives the tapped OrderListItem as its parameter.
        /// </summary>
        IMvxAsyncCommand<OrderListItem> CmdItemSelected { get; }
        IMvxAsyncCommand CmdPullToRefresh { get; }
        IMvxAsyncCommand CmdFetchNextPage { get; }
        IMvxAsyncCommand CmdOpenFiltersPage { get; }
    }
}
