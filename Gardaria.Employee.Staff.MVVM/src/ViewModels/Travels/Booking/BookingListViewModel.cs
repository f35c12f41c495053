/*
 * Shows the user's travel bookings as a paged, filterable list on an MvvmCross screen.
 * InitializeAsync starts the first load and subscribes to a refresh message. Later pages come in
 * through CmdFetchNextPage. Pull-to-refresh, that message and applied filters all go through
 * DoPullRefresh, which resets the paging counters and clears the list before reloading. Every
 * request is built from the shared _bookingFilter and page counter. Prepare must run before any
 * load, because the loads read the collection it creates.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Extensions;
using Gardaria.Employee.Staff.MVVM.IViewModels.Travels.Booking;
using Gardaria.Employee.Staff.MVVM.Models.MyBookings;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Resources;
using Gardaria.Employee.Staff.Travels.Api.Entities.Request;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Travels.Booking
{    
    public class BookingListViewModel : BaseStaffViewModel, IBookingListViewModel
    {
        /// <summary>
        /// Holds the filter last returned by the filter page. It is handed back to that page when
        /// it reopens and is read by GetMisPeticionesParams on every request.
        /// </summary>
        protected BookingFilterPageModel _bookingFilter = new BookingFilterPageModel();
        protected readonly int _bookingItemsPerPage = 10;

        protected readonly IMessagingCenterService _messaging;
        protected readonly IManagementTravels _managementTravels;
        /// <summary>
        /// Only _bookingCurrentPage starts at -1; _bookingTotalPages starts at 0, the same values
        /// DoPullRefresh restores.
        /// </summary>
        private int _bookingTotalPages, _bookingCurrentPage = -1;
        

        private MvxObservableCollection<BookingInfoListItem> _bookingList;
        public MvxObservableCollection<BookingInfoListItem> BookingList
        {
            get
            {
                return _bookingList;
            }

            set
            {
                SetProperty(ref _bookingList, value);
            }
        }

        private bool _isbookingListEmpty;
        public bool IsBookingListEmpty
        {
            get
            {
                return _isbookingListEmpty;
            }

            set
            {
                SetProperty(ref _isbookingListEmpty, value);
            }
        }

        private bool _showFooterSpinner;
        public bool ShowFooterSpinner
        {
            get
            {
                return _showFooterSpinner;
            }

            set
            {
                SetProperty(ref _showFooterSpinner, value);
            }
        }

        private bool _showPullRefreshSpinner;
        public bool ShowPullRefreshSpinner
        {
            get
            {
                return _showPullRefreshSpinner;
            }

            set
            {
                SetProperty(ref _showPullRefreshSpinner, value);
            }
        }

        private bool _haveFilters;
        public bool HaveFilters
        {
            get
            {
                return _haveFilters;
            }
            set
            {
                SetProperty(ref _haveFilters, value);
            }
        }

        /// <summary>
        /// Each read of these command properties builds a new command object rather than returning
        /// a stored one.
        /// </summary>
        public IMvxAsyncCommand<BookingInfoListItem> CmdItemSelected
        {
            get
            {
                return new MvxAsyncCommand<BookingInfoListItem>(DoItemSelected);
            }
        }

        public IMvxAsyncCommand<BookingInfoListItem> CmdDeleteBookingDraft
        {
            get
            {
                return new MvxAsyncCommand<BookingInfoListItem>(DeleteBookingDraft);
            }
        }

        public IMvxAsyncCommand CmdPullRefresh
        {
            get
            {
                return new MvxAsyncCommand(async () => 
                {
                    await DoPullRefresh();
                });
            }
        }
        public IMvxAsyncCommand CmdFetchNextPage
        {
            get
            {
                return new MvxAsyncCommand(async () =>
                {
                    await DoLoadNextPage();
                });
            }
        }
        public IMvxAsyncCommand CmdOpenFiltersPage
        {
            get
            {
                // The can-execute check keeps the filter page closed while a load has IsBusy set.
                return new MvxAsyncCommand(DoOpenFiltersPage, () => !base.IsBusy);
            }
        }

        public MvxNotifyTask LoadBookingDataTask { get; set; }

        public BookingListViewModel()
        {
            // Both services come from the MvvmCross IoC container, so they must be registered
            // before this view model is constructed.
            _managementTravels = Mvx.IoCProvider.Resolve<IManagementTravels>();
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();           
        }

        public override void Prepare()
        {
            // GetNextPageFromServer and DoPullRefresh call Any and Clear on BookingList, so they
            // rely on this non-null collection.
            BookingList = new MvxObservableCollection<BookingInfoListItem>();
            ShowPullRefreshSpinner = false;
        }

        public override Task InitializeAsync()
        {
            // MvxNotifyTask runs the first load, with the busy indicator, without InitializeAsync
            // awaiting it, so InitializeAsync returns at once.
            LoadBookingDataTask = MvxNotifyTask.Create(() => TryLoadBookingData(true));

            // Any "RefreshMyBookingsCollection" message reloads from the first page; the string
            // payload is ignored.
            _messaging.Subscribe<string>(this, "RefreshMyBookingsCollection", async (sender) => 
            {
                await DoPullRefresh();
            });
     
            return Task.CompletedTask;
        }


        public async Task TryLoadBookingData(bool showIsBusy)
        {

            // When the operation is not allowed, nothing loads and IsBookingListEmpty keeps its
            // previous value.
            if (!CanPerformApiOperation()) return;

            await TryRun(async () => 
            {
                // Next-page loads pass false so the footer spinner shows instead of the full busy
                // indicator.
                IsBusy = showIsBusy;

                await GetNextPageFromServer();

                // Computed after deleted bookings are filtered out, so a response holding only
                // deleted bookings still leaves the list empty.
                IsBookingListEmpty = !BookingList.Any();
            });

        }

        public async Task GetNextPageFromServer()
        {
            // The page counter starts at -1 and is incremented after the request succeeds, which
            // asks for the page after it, so the first request uses PageIndex 0. With the total
            // still at 0 after a reset, -1 <= 0 lets that first request through. Later loads
            // continue only while the counter has not passed the server's TotalPages.
            if (_bookingCurrentPage <= _bookingTotalPages)
            {
                var misPeticionesParams = GetMisPeticionesParams();
                // Overrides the PageIndex that GetMisPeticionesParams filled in from the current
                // counter.
                misPeticionesParams.PageIndex = _bookingCurrentPage + 1;
                var response = await _managementTravels.MyBookings(misPeticionesParams);
                // The counter advances only after MyBookings returns, so if the call throws, the
                // same page is requested on the next attempt.
                _bookingCurrentPage++;

                // Deleted bookings are dropped on the client, so a page can add fewer than
                // _bookingItemsPerPage items; for example, 10 returned with 2 deleted adds 8.
                var filteredResponse =  response.CurrentPage.Select(x => new BookingInfoListItem(x)).Where(y => y.BookingStatus != Entities.Enums.TravelStatus.Deleted);

                // An empty list is replaced with a new collection through the BookingList setter,
                // which raises a property change; otherwise the items are appended in place.
                if (!BookingList.Any())
                    BookingList = new MvxObservableCollection<BookingInfoListItem>(filteredResponse);
                else
                    BookingList.AddRange(filteredResponse);

                _bookingTotalPages = response.TotalPages;
            }
        }

        public async Task DoLoadNextPage()
        {
            // The footer spinner stays on for the whole next-page load and is cleared after it.
            ShowFooterSpinner = true;

            await TryLoadBookingData(false);

            ShowFooterSpinner = false;
        }

        public async Task DoPullRefresh()
        {
            // Resetting both counters makes the next request use PageIndex 0, and clearing the
            // list makes that first page replace the collection.
            _bookingCurrentPage = -1;
            _bookingTotalPages = 0;
            BookingList.Clear();
            // The pull spinner is hidden before the reload, which shows the full busy indicator
            // because it passes true.
            ShowPullRefreshSpinner = false;
            await TryLoadBookingData(true);
        }

        private async Task DoItemSelected(BookingInfoListItem selectedBooking)
        {
            // Bookings with Failure status are not opened; an alert is shown on the main thread
            // instead.
            if (selectedBooking.BookingStatus != Entities.Enums.TravelStatus.Failure)
            {
                // Only Id and the two display texts are passed to the detail page.
                var response = new ResponseTravelModel
                {
                    Id = selectedBooking.Id,
                    OriginDisplayText = selectedBooking.OriginDisplayText,
                    DestinationDisplayText = selectedBooking.DestinationDisplayText
                };

                await _navigationService.Navigate<BookingDetailViewModel, ResponseTravelModel>(response);                
            }
            else
                InvokeOnMainThread(()=> _messageService.ShowAlert(AppResources.Booking_Detail_No_Accessible)); 
        }

        private async Task DeleteBookingDraft(BookingInfoListItem selectedBooking)
        {
            await TryRun(async () =>
            {
                // Unlike TryLoadBookingData, this check runs inside TryRun.
                if (!CanPerformApiOperation()) return;

                await _managementTravels.DeleteBookingDraft(selectedBooking.Id.ToString());

                // The item is removed from the list only after the delete call returns, so if the
                // call throws, the item stays.
                BookingList.Remove(selectedBooking);
            });
        }

        private async Task DoOpenFiltersPage()
        {
            // Passes the current filter in and awaits the filter model returned when that page
            // closes.
            BookingFilterPageModel newBookingFilter = await _navigationService.Navigate<BookingFilterViewModel,
                BookingFilterPageModel,
                BookingFilterPageModel>(_bookingFilter);

            _bookingFilter = newBookingFilter;

            // Reloads only when the returned filter asks for it. HaveFilters is updated either
            // way.
            if (_bookingFilter.NeedToApplyFilters)
                await DoPullRefresh();

            HaveFilters = _bookingFilter.HaveFilters;
        }

        /// <summary>
        /// Builds the booking request from the current filter. A blank Origin, Destination or Sort
        /// becomes an empty string, and PNR, Number and User are always empty. With no sort
        /// direction chosen it sends Descending; otherwise it converts the direction's API value
        /// with Convert.ToInt32. Its PageIndex is overwritten by GetNextPageFromServer.
        /// </summary>
        private MisPeticionesRequest GetMisPeticionesParams()
        {
            return new MisPeticionesRequest
            {
                From = _bookingFilter.FromDate,
                To = _bookingFilter.ToDate,
                PNR = string.Empty,
                Origin = _bookingFilter.Origin.IsBlank() ? string.Empty : _bookingFilter.Origin.Id,
                Destination = _bookingFilter.Destination.IsBlank() ? string.Empty : _bookingFilter.Destination.Id,
                Number = string.Empty,
                Status = _bookingFilter.Status == null ? null : _bookingFilter.Status,
                User = string.Empty,
                PageSize = _bookingItemsPerPage,
                PageIndex = _bookingCurrentPage,
                SortBy = _bookingFilter.Sort.IsBlank() ? string.Empty : _bookingFilter.Sort.Value.GetApiValue(),
                SortDirection =_bookingFilter.SortDirection.IsBlank()? (int)SortDirection.Descending: Convert.ToInt32(_bookingFilter.SortDirection.Value.GetApiValue())
            };
        }
    }



}
