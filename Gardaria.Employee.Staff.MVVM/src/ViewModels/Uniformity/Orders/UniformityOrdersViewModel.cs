/*
 * Drives a paged list of the signed-in user's uniform orders, together with their points summary,
 * the order-limit rules and a shopping cart that is kept in sync. InitializeAsync first builds
 * local state synchronously and then starts four loads at once: the first page of orders, the
 * summary, the restrictions and the stored cart. Each load writes into the shared
 * ShoppingCartContainer, saves it and raises the bound properties it affects. Paging state is held
 * in _ordersCurrentPage and _ordersTotalPages, which refresh resets. Messaging subscriptions made
 * on initialize are removed exactly once on close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.Entities.DataModel.Base;
using Gardaria.Employee.Staff.Entities.DataModel.Uniformity;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Extensions;
using Gardaria.Employee.Staff.MVVM.IViewModels.Uniformity;
using Gardaria.Employee.Staff.MVVM.Models.Uniformity;
using Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity.Products;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Request;
using Gardaria.Employee.Staff.Uniformity.Api.Entities.Response;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity.Orders
{
    public class UniformityOrdersViewModel : UniformityMainViewModel, IUniformityOrdersViewModel
    {
        protected readonly IMessagingCenterService _messaging;

        /// <summary>
        /// Page size sent with every orders request.
        /// </summary>
        protected static readonly int _ordersItemsPerPage = 10;
        /// <summary>
        /// Substrings looked up in restriction names; the first enabled restriction whose Name
        /// contains the key supplies the limit.
        /// </summary>
        private readonly string _MaxOrdersPerYearKey = "MaxOrdersPerYear";
        private readonly string _MaxOrdersInProgress = "MaxOrdersInProgress";
        private readonly string _MinPointsPerOrder = "MinPointsPerOrder";

        #region Private Params

        private OrdersFilterPageModel _ordersFilter;
        private List<ParameterResponse> _restrictions;
        /// <summary>
        /// Guards DoCloseAsync so the unsubscribes and the base close run only on the first call.
        /// </summary>
        protected bool _closed;
        /// <summary>
        /// The three limits stay 0 until TryLoadGeneralRestrictions parses them. Absent
        /// restrictions become permissive extremes rather than 0.
        /// </summary>
        private int _minPointsPerOrder;
        private int _maxOrdersInProgress;
        private int _maxOrdersPerYearKey;
        /// <summary>
        /// -1 means no page has been fetched yet. It is the index of the last page received and is
        /// reset to -1 on refresh.
        /// </summary>
        private int _ordersCurrentPage = -1;
        private int _ordersTotalPages;
        #endregion

        #region Properties

        public UniformityContainer UniformityContainer { get; set; }

        private UniformitySummaryResponse _uniformitySummary;

        public UniformitySummaryResponse UniformitySummary
        {
            get => _uniformitySummary;
            set
            {
                SetProperty(ref _uniformitySummary, value);
            }
        }

        private MvxObservableCollection<OrderListItem> _orders;

        public MvxObservableCollection<OrderListItem> Orders
        {
            get => _orders;
            set
            {
                SetProperty(ref _orders, value);
            }
        }

        private bool _showFooterSpinner;

        public bool ShowFooterSpinner
        {
            get => _showFooterSpinner;
            set
            {
                SetProperty(ref _showFooterSpinner, value);
            }
        }

        private bool _isLoadingSummaryInfo;

        public bool IsLoadingSummaryInfo
        {
            get => _isLoadingSummaryInfo;
            set
            {
                SetProperty(ref _isLoadingSummaryInfo, value);
            }
        }

        private bool _showPullRefreshSpinner;

        public bool ShowPullRefreshSpinner
        {
            get => _showPullRefreshSpinner;
            set
            {
                SetProperty(ref _showPullRefreshSpinner, value);
            }
        }

        private bool _haveFilters;

        public bool HaveFilters
        {
            get => _haveFilters;
            set
            {
                SetProperty(ref _haveFilters, value);
            }
        }

        /// <summary>
        /// True when the collection is null or has no items.
        /// </summary>
        public bool IsOrdersEmpty => (_orders?.Any() is true) is false;

        /// <summary>
        /// Chooses the no-orders text when the list is empty and the no-filter-results text
        /// otherwise.
        /// </summary>
        public string EmptyMessage => IsOrdersEmpty ?
                Resources.AppResources.Orders_Emty_Description :
                Resources.AppResources.Holidays_No_Filtered_Result;

        public string Range => UniformityContainer?.Range ?? string.Empty;

        public string FormattedPendingPoints => $"{UniformitySummary?.InProgressPoints} {Resources.AppResources.Uniformity_Points}";

        /// <summary>
        /// Falls back to "0" when the summary has not loaded.
        /// </summary>
        public string FormattedAvailabilityPoints => $"{UniformitySummary?.AvailablePoints.ToString() ?? 0.ToString()}";

        /// <summary>
        /// A null summary makes each lifted comparison false, so ordering stays disabled until the
        /// summary arrives. Example: 120 available with a minimum of 100, 1 order in progress with
        /// a maximum of 2, and 3 orders this year with a maximum of 4 gives true.
        /// </summary>
        public bool CanRequestOrder =>
            UniformitySummary?.AvailablePoints >= _minPointsPerOrder &&
            UniformitySummary?.InProgressOrders < _maxOrdersInProgress &&
            UniformitySummary?.OrdersInActualYear < _maxOrdersPerYearKey;

        public IMvxAsyncCommand CmdCreateNewOrderCommand => new MvxAsyncCommand(DoCreateNewOrderRequest, () => !IsBusy && CanRequestOrder);

        public IMvxAsyncCommand<OrderListItem> CmdItemSelected => new MvxAsyncCommand<OrderListItem>(DoItemSelected, (HolidayItem) => !IsBusy);

        public IMvxAsyncCommand CmdPullToRefresh => new MvxAsyncCommand(async () => await DoPullToRefresh());

        public IMvxAsyncCommand CmdFetchNextPage => new MvxAsyncCommand(async () => await DoLoadNextPage());

        public IMvxAsyncCommand CmdOpenFiltersPage => new MvxAsyncCommand(DoOpenFiltersPage);

        #endregion

        public UniformityOrdersViewModel(IMessagingCenterService messaging)
        {
            _messaging = messaging;
        }

        public override async Task InitializeAsync()
        {
            PrepareInitialize();
            // The loads run concurrently, so their writes to ShoppingCartContainer and their saves
            // land in whatever order they complete. PrepareInitialize must run first because the
            // loads use Orders, _ordersFilter and ShoppingCartContainer.UniformityContainer.
            await Task.WhenAll(new List<Task>
            {
                TryLoadMyOrders(true),
                TryLoadUniformitySummary(),
                TryLoadGeneralRestrictions(),
                TryLoadShoppingCartContainerInit()
            });
            // Handlers are marshalled to the main thread because they change bound collections and
            // properties.
            _messaging.Subscribe<string>(this, "RefreshOrders", (sender) =>
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                    await DoPullToRefresh());
            });
            _messaging.Subscribe<string>(this, "ResetShoppingCartContainer", (sender) =>
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                    await TryResetShoppingCartContainer());
            });
        }

        protected override async Task DoCloseAsync()
        {
            if (!_closed)
            {
                _closed = true;
                _messaging.Unsubscribe<string>(this, "ResetShoppingCartContainer");
                _messaging.Unsubscribe<string>(this, "RefreshOrders");
                await base.DoCloseAsync();
            }
        }

        #region Tasks Fetch Info

        private void PrepareInitialize()
        {
            // Fills UniformityContainer from User before the cart's container copies from it.
            GetUniformityContainer();
            // Keeps any existing cart, but its UniformityContainer is replaced below with fresh
            // user data.
            ShoppingCartContainer ??= new ShoppingCartContainer
            {
                Products = new List<ProductInBasket>(),
                UniformityContainer = new UniformityContainer()
            };
            ShoppingCartContainer.UniformityContainer = new UniformityContainer()
            {
                Email = UniformityContainer.Email,
                DNI = UniformityContainer.DNI,
                Name = UniformityContainer?.Name,
                UserId = UniformityContainer?.UserId,
                Base = UniformityContainer?.Base,
                CountryContract = UniformityContainer?.CountryContract,
                Gender = UniformityContainer?.Gender,
                Range = UniformityContainer?.Range ?? "TCPS",
                RangeCode = UniformityContainer?.RangeCode,
                RangeDescription = UniformityContainer?.RangeDescription,
                AvailablesPoints = UniformitySummary?.AvailablePoints ?? 0
            };
            Orders = new MvxObservableCollection<OrderListItem>();
            ShowPullRefreshSpinner = true;
            _restrictions = new List<ParameterResponse>();

            _ordersFilter = new OrdersFilterPageModel() { IsPilot = ShoppingCartContainer.UniformityContainer.IsPilot };
        }

        private void GetUniformityContainer()
        {
            UniformityContainer = new UniformityContainer();
            UniformityContainer.Name = User.Name;
            UniformityContainer.UserId = User.StaffData.UserId;
            UniformityContainer.Gender = User.Gender;
            UniformityContainer.Range = User.Range;
            UniformityContainer.RangeCode = User.RangeCode;
            UniformityContainer.RangeDescription = User.RangeDescription;
            UniformityContainer.Base = User.Base;
            UniformityContainer.CountryContract = User.CountryContract;
            UniformityContainer.Email = User.GetEmail();
            UniformityContainer.DNI = User.DNI;
        }

        private async Task TryLoadGeneralRestrictions()
        {
            var functionIteration = async () =>
            {
                // Keeps only enabled restrictions that apply to the user's group, pilots or TCPs.
                var restrictions = await _managementUniformity.GetGeneralRestrictions();
                if (UniformityContainer.IsPilot)
                    _restrictions = restrictions.Where(x => x.ApplyToPilots && x.Enabled).ToList();
                else
                    _restrictions = restrictions.Where(x => x.ApplyToTCPs && x.Enabled).ToList();

                // A missing minimum becomes int.MinValue, so any balance passes. Missing maximums
                // become int.MaxValue, which means no limit. int.Parse throws on a non-numeric
                // Value, and that stops this lambda before the cart is saved.
                _minPointsPerOrder = int.Parse(_restrictions?.FirstOrDefault(x => x.Name.Contains(_MinPointsPerOrder))?.Value ?? int.MinValue.ToString());
                _maxOrdersInProgress = int.Parse(_restrictions?.FirstOrDefault(x => x.Name.Contains(_MaxOrdersInProgress))?.Value ?? int.MaxValue.ToString());
                _maxOrdersPerYearKey = int.Parse(_restrictions?.FirstOrDefault(x => x.Name.Contains(_MaxOrdersPerYearKey))?.Value ?? int.MaxValue.ToString());

                // Copies the minimum into the cart so that screens receiving the cart can check
                // it.
                ShoppingCartContainer.UniformityContainer.MinPointsPerOrder = _minPointsPerOrder;
                await _managementUniformity.SaveShoppingCartContainer(ShoppingCartContainer);
                RaisePropertiesChanged(new[] { nameof(FormattedAvailabilityPoints), nameof(FormattedPendingPoints), nameof(CanRequestOrder) });
            };
            await TryRun(functionIteration, hasBusy: false);
        }

        private async Task TryLoadUniformitySummary()
        {
            var functionIteration = async () =>
            {
                IsLoadingSummaryInfo = true;
                // The user id comes from the cart's container, which PrepareInitialize filled from
                // User.
                UniformitySummary = await _managementUniformity.GetUniformidadSummary(ShoppingCartContainer?.UniformityContainer?.UserId);
                IsLoadingSummaryInfo = false;
                //Para Restabelecer en el ShoppingCart el nuevo availablePoints
                ShoppingCartContainer.UniformityContainer.AvailablesPoints = UniformitySummary?.AvailablePoints ?? 0;
                await _managementUniformity.SaveShoppingCartContainer(ShoppingCartContainer);
                RaisePropertiesChanged(new[] { nameof(FormattedAvailabilityPoints), nameof(FormattedPendingPoints), nameof(CanRequestOrder), nameof(CanGoToShoppingCart) });
            };
            await TryRun(functionIteration, hasBusy: false);
        }

        private async Task TryLoadMyOrders(bool showIsBusy)
        {
            var functionIteration = async () =>
            {
                // Runs before ShowPullRefreshSpinner is cleared, so the spinner stays on during
                // the fetch.
                await GetOrdersPageFromServer();
                ShowPullRefreshSpinner = false;
                // Mirrors the filter state so the UI can show that filters are active.
                HaveFilters = _ordersFilter.HaveFilters;
                RaisePropertiesChanged(new[] { nameof(Orders), nameof(IsOrdersEmpty), nameof(ShowPullRefreshSpinner), nameof(HaveFilters) });
            };
            await TryRun(functionIteration, hasBusy: showIsBusy);
        }

        private async Task GetOrdersPageFromServer()
        {
            // _ordersCurrentPage starts at -1 and is incremented after the request succeeds. The
            // first call therefore asks for page 0, and each later call asks for the next page.
            if (_ordersCurrentPage <= _ordersTotalPages)
            {
                var orderFilter = GetOrdersParams();
                // Overrides the PageIndex that GetOrdersParams set from the current counter.
                orderFilter.PageIndex = _ordersCurrentPage + 1;
                var pageResponse = await _managementUniformity.GetOrders(orderFilter, User.StaffData.UserId);
                // Incremented only after GetOrders returns, so a failed request leaves the counter
                // in place and the same page is asked for next time.
                _ordersCurrentPage++;
                var innerCollection = pageResponse.CurrentPage.Select(x => new OrderListItem(_uniformityConverter.GetUniformityOrdersFromDto(x)));

                // An empty list gets a new collection, which goes through the Orders setter.
                // Otherwise items are appended in place, so the view keeps its scroll position.
                if (!Orders.Any())
                    Orders = new MvxObservableCollection<OrderListItem>(innerCollection);
                else
                    Orders.AddRange(innerCollection);
                _ordersTotalPages = pageResponse.TotalPages;
            }
            // Raised even when the guard skipped the request.
            RaisePropertiesChanged(new[] { nameof(Orders) });
        }

        private async Task TryLoadShoppingCartContainerInit()
        {
            var functionIteration = async () =>
            {
                var result = await _managementUniformity.GetShoppingCartContainerByUserId(ShoppingCartContainer?.UniformityContainer.UserId, string.Empty);
                if (result is not null)
                {
                    // Products from the stored cart replace local ones only when there is at least
                    // one.
                    if (result?.Products?.Count > 0)
                        ShoppingCartContainer.Products = result.Products;
                    // With no stored products, the stored container's Points is used. Otherwise it
                    // is the sum of quantity times points, for example 2×30 + 1×50 = 110.
                    ShoppingCartContainer.UniformityContainer.Points = result is null || (result.Products?.Count ?? 0) == 0 ? result.UniformityContainer.Points : result.Products.Sum(p => p.Quantity * p.Points);
                    ShoppingCartContainer.Id = result.Id;
                }

                // Saves whether or not a stored cart was found, so the local cart always gets
                // persisted.
                await _managementUniformity.SaveShoppingCartContainer(ShoppingCartContainer);
                RaisePropertiesChanged(new[] { nameof(ShoppingCartContainer), nameof(ShoppingCartBadge), nameof(CanGoToShoppingCart) });
            };
            await TryRun(functionIteration, hasBusy: false);
        }

        #endregion

        #region Fetch Orders

        private async Task DoPullToRefresh()
        {
            // Resetting both counters makes the next fetch ask for page 0. Clearing Orders makes
            // GetOrdersPageFromServer build a new collection.
            _ordersCurrentPage = -1;
            _ordersTotalPages = 0;
            Orders.Clear();
            ShowPullRefreshSpinner = false;
            // Loads the summary before the orders, one after the other, unlike the concurrent
            // loads in InitializeAsync.
            await TryLoadUniformitySummary();
            await TryLoadMyOrders(true);
        }

        protected async Task TryResetShoppingCartContainer()
        {
            var functionIteration = async () =>
            {
                // Reloads the stored cart by user and current Id, and keeps the local one if
                // nothing comes back. Then it empties it and clears any order being edited.
                ShoppingCartContainer = await _managementUniformity.GetShoppingCartContainerByUserId(User.StaffData.UserId, ShoppingCartContainer?.Id) ?? ShoppingCartContainer;
                ShoppingCartContainer.Products = new List<ProductInBasket>();
                ShoppingCartContainer.UniformityContainer.Points = 0;
                ShoppingCartContainer.UniformityContainer.OrderIdToEdit = string.Empty;
                ShoppingCartContainer.UniformityContainer.OrderStatusToEdit = (int)OrderStatus.None;
                await _managementUniformity.SaveShoppingCartContainer(ShoppingCartContainer);
                // Raised by name so that the badge and cart-availability bindings pick up the
                // emptied cart.
                RaisePropertiesChanged(new[] { "ShoppingCartBadge", "BadgeIsVisible", "CanGoToShoppingCart" });
            };
            await TryRun(functionIteration, hasBusy: false);
        }

        #endregion

        #region Do Task

        private async Task DoOpenFiltersPage()
        {
            // The filter page returns the filter model, which replaces the current one whether or
            // not it changed.
            _ordersFilter = await _navigationService.Navigate<UniformityOrdersFilterViewModel, OrdersFilterPageModel, OrdersFilterPageModel>(_ordersFilter);
            if (_ordersFilter.NeedToApplyFilters)
            {
                // Refetches from page 0 with the new filters. The flag is then cleared so that
                // reopening without changes does not refetch.
                await DoPullToRefresh();
                _ordersFilter.NeedToApplyFilters = false;
            }

            HaveFilters = _ordersFilter.HaveFilters;
        }

        private async Task DoItemSelected(OrderListItem selectOrder)
        {
            // Passes the selected order with the shared cart so the detail screen can work on the
            // same cart instance.
            var product = new OrderDetailsContainer() { OrderListItem = selectOrder, ShoppingCartContainer = ShoppingCartContainer };
            await _navigationService.Navigate<UniformityOrdersDetailViewModel, OrderDetailsContainer>(product);
        }

        private async Task DoCreateNewOrderRequest()
        {
            // Checks run in order: orders in progress, then orders this year, then points. The
            // first match shows its alert with the limit. For example, 2 in progress with a
            // maximum of 2 alerts with 2. With no match, the product catalogue opens with the
            // shared cart.
            if (UniformitySummary?.InProgressOrders == _maxOrdersInProgress)
                await _messageService.ShowAlert(string.Format(Resources.AppResources.Uniformity_MaxOrdersInProgress_Error, _maxOrdersInProgress));
            else if (UniformitySummary?.OrdersInActualYear == _maxOrdersPerYearKey)
                await _messageService.ShowAlert(string.Format(Resources.AppResources.Uniformity_MaxOrdersPerYear_Error, _maxOrdersPerYearKey));
            else if (UniformitySummary?.AvailablePoints < _minPointsPerOrder)
                await _messageService.ShowAlert(string.Format(Resources.AppResources.Uniformity_MinPointsPerOrder_Error, _minPointsPerOrder));
            else
                await _navigationService.Navigate<UniformityProductsViewModel, ShoppingCartContainer>(ShoppingCartContainer);
        }

        private async Task DoLoadNextPage()
        {
            ShowFooterSpinner = true;
            // Passes false for showIsBusy, so a scroll-triggered page shows only the footer
            // spinner.
            await TryLoadMyOrders(false);
            ShowFooterSpinner = false;
        }

        #endregion

        #region Utils

        private OrdersFilterRequest GetOrdersParams()
        {
            return new OrdersFilterRequest()
            {
                From = _ordersFilter?.FromDate?.Date.ToString("yyyy-MM-dd") ?? null,
                To = _ordersFilter?.ToDate?.Date.ToString("yyyy-MM-dd") ?? null,
                Status = _ordersFilter?.Status?.Count == 0 ? null : _ordersFilter?.Status,
                PageIndex = _ordersCurrentPage,
                PageSize = _ordersItemsPerPage,
                SortBy = _ordersFilter?.SortBy?.Value.GetApiValue(),
                SortDirection = Convert.ToInt32(_ordersFilter?.SortDirection?.Value.GetApiValue())
            };
        }
        #endregion

    }
}
