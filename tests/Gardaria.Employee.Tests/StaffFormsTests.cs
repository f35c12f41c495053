using System;
using System.Linq;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Converter.IDtoConverter;
using Gardaria.Employee.Staff.Entities.DataModel.Holidays;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Forms.Converters;
using Gardaria.Employee.Staff.Forms.Pages.Holidays;
using Gardaria.Employee.Staff.Holidays.Entities.Response;
using Gardaria.Employee.Staff.MVVM.Models.Holidays;
using Gardaria.Employee.Staff.MVVM.ViewModels.Holidays;
using Gardaria.Employee.Staff.Services.IServices;
using FFImageLoading.Svg.Forms;
using MvvmCross.Forms.Presenters;
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.ViewModels;
using Xamarin.Forms;
using Xunit;
using StaffResources = Gardaria.Employee.Staff.Resources.AppResources;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// The staff area's Forms pages: the holidays page made by the presenter for its view model
    /// shows that view model's state, builds its rows from the requests and follows the view
    /// model's changes; and the rules the bookings list rests on to tell a draft from a sent or
    /// cancelled booking.
    /// </summary>
    public class StaffFormsTests
    {
        [Fact]
        public void HolidaysListPage_MadeByThePresenter_ShowsItsViewModelsState_AndItsRequests() => HeadlessForms.OnMainThread(() =>
        {
            Xamarin.Forms.Forms.Init(new Android.App.Activity(), null);
            var viewModel = CreateHolidaysListViewModel();
            viewModel.HolidaysUserInfo = new HolidaysUserInfo { UserName = "Marta Soler", IsManager = true, CurrentYearHolidays = 12 };
            viewModel.HolidaysSummary = new HolidaysSummaryDto { HolidaysPending = 3, HolidaysCurrentYearAvailableDays = 12, TotalDays = 22 };
            var request = new HolidaysListItem(new Holiday
            {
                Number = "VAC-0042",
                EmployeeName = "Marta Soler",
                Created = new DateTime(2024, 5, 2),
                InitialDate = new DateTime(2024, 8, 5),
                EndDate = new DateTime(2024, 8, 16),
                BussinesDays = 10,
                Status = HolidaysStatus.Approved
            });
            viewModel.Holidays = new MvxObservableCollection<HolidaysListItem> { request };

            var presenter = new MvxFormsPagePresenter(null);
            var page = presenter.CreatePage(typeof(HolidaysListPage), new MvxViewModelInstanceRequest(viewModel), new MvxContentPagePresentationAttribute());

            var holidaysPage = Assert.IsType<HolidaysListPage>(page);
            Assert.Same(viewModel, holidaysPage.ViewModel);
            var texts = holidaysPage.Descendants().OfType<Label>().Select(label => label.Text).ToList();
            Assert.Contains("Marta Soler", texts);
            Assert.Contains(viewModel.FormattedAvailabilityAmount, texts);
            Assert.Contains($"3 {StaffResources.Days}", texts);

            // The list shows the view model's requests, each row built by the page as a holidays
            // cell of that request.
            var list = holidaysPage.FindByName<ListView>("HolidaysListView");
            Assert.Same(viewModel.Holidays, list.ItemsSource);
            Assert.True(list.IsVisible);
            var row = Assert.IsType<ViewCell>(list.ItemTemplate.CreateContent());
            row.BindingContext = request;
            var rowTexts = row.View.Descendants().OfType<Label>().Select(label => label.Text).ToList();
            Assert.Contains("05 Aug 2024 - 16 Aug 2024", rowTexts);
            Assert.Contains(request.Description, rowTexts);

            // The page follows the view model: applying filters shows the filter mark at once.
            var filterMark = holidaysPage.Descendants().OfType<BoxView>().Single(box => box.WidthRequest == 8);
            Assert.False(filterMark.IsVisible);
            viewModel.HaveFilters = true;
            Assert.True(filterMark.IsVisible);
        });

        [Fact]
        public void BookingCards_TellADraftFromASentOrCancelledBooking()
        {
            var image = new TravelsStatusEnumToImageConverter();
            var text = new TravelsStatusEnumToStringConverter();
            var color = new TravelsStatusEnumToColorConverter();
            var raised = new TravelsStatusEnumToBoolSendedConverter();

            // A draft can still be deleted from the list: it shows the bin, which is one of the
            // staff images.
            Assert.IsType<SvgImageSource>(image.Convert(TravelStatus.Draft, typeof(ImageSource), null, null));
            Assert.Equal(StaffResources.Booking_Draft, text.Convert(TravelStatus.Draft, typeof(string), null, null));
            Assert.Equal(false, raised.Convert(TravelStatus.Draft, typeof(bool), null, null));

            // Only a sent booking is raised above the others.
            Assert.Equal(StaffResources.Booking_Sended, text.Convert(TravelStatus.Saved, typeof(string), null, null));
            Assert.Equal(true, raised.Convert(TravelStatus.Saved, typeof(bool), null, null));

            // Any cancellation reads in the alert colour, a draft does not.
            Assert.Equal(StaffResources.Booking_Canceled_Arrival, text.Convert(TravelStatus.PartiallyCancelledArrival, typeof(string), null, null));
            Assert.Equal(Color.FromHex("#d2460c"), color.Convert(TravelStatus.PartiallyCancelledArrival, typeof(Color), null, null));
            Assert.NotEqual(Color.FromHex("#d2460c"), color.Convert(TravelStatus.Draft, typeof(Color), null, null));
        }

        /// <summary>
        /// Builds the view model through the container, as navigation does, with every service
        /// it, its bases and the staff styles resolve answering through a silent stand-in.
        /// </summary>
        private static HolidaysListViewModel CreateHolidaysListViewModel()
        {
            var ioc = HeadlessForms.CreateContainer(new[] { typeof(IConnectionService), typeof(IManagementSettings), typeof(IManagementHolidays), typeof(IHolidaysConverter), typeof(IStaffDialogService) }, typeof(Gardaria.Employee.Notify.Services.IServices.INotifyDialogService), typeof(Gardaria.Employee.Notify.Api.Contracts.INotifyApiConfiguration));
            return (HolidaysListViewModel)ioc.IoCConstruct(typeof(HolidaysListViewModel));
        }
    }
}
