using System;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.MVVM.ViewModels.News;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.MVVM.ViewModels.Expenses;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels.Booking;
using Xunit;
using StaffHomeViewModel = Gardaria.Employee.Staff.MVVM.HomeViewModel;
using StaffResources = Gardaria.Employee.Staff.Resources.AppResources;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// Staff jobs carried to the back end's answer, signed in as the seeded staff member: what she
    /// does reaches the back end and comes back in the shape the program shows.
    /// </summary>
    [Collection(RunningProgramCollection.Name)]
    public class StaffBackendJobTests
    {
        private const string StaffEmail = "ana.garcia@airline.example";
        private readonly RunningProgramFixture _program;

        public StaffBackendJobTests(RunningProgramFixture program)
        {
            _program = program;
        }

        [Fact]
        public async Task News_EveryItemOfTheList_CarriesTheImageItNames()
        {
            var home = await HomeAsync();

            await home.CmdGoNews.ExecuteAsync();
            var news = await RunningProgramFixture.ShownAsync<NewsListViewModel>();
            var items = await RunningProgramFixture.Until(() => news.NewsList?.Count > 0 ? news.NewsList.ToList() : null);

            // The PNG files of the back end's static content, as bytes.
            Assert.All(items, item => Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, item.Value.Image?.Take(4)));
        }

        [Fact]
        public async Task Expenses_SheCancelsHerPendingNote_FromItsDetail()
        {
            var home = await HomeAsync();

            await RunningProgramFixture.TapTileAsync(home, StaffResources.Employee_Portal_Expenses);
            var expenses = await RunningProgramFixture.ShownAsync<ExpensesListViewModel>();
            await expenses.LoadMyExpensesTask.Task;
            var pending = expenses.Expenses.Single(note => note.RequestNumber == "NG-00013");
            await pending.ItemSelectedCommand.ExecuteAsync(pending);
            var detail = await RunningProgramFixture.ShownAsync<ExpenseDetailViewModel>();
            await RunningProgramFixture.Until(() => detail.IsPending && !detail.IsBusy ? detail : null);

            await detail.CmdCancelRequest.ExecuteAsync();

            // The detail closes and the list, reloaded, shows the note cancelled.
            await RunningProgramFixture.ShownAsync<ExpensesListViewModel>();
            await RunningProgramFixture.Until(() => expenses.Expenses.FirstOrDefault(note => note.RequestNumber == "NG-00013" && note.Value.Estado == ExpenseStatus.Cancelled));
        }

        [Fact]
        public async Task Travels_SheCancelsTheOutboundLegOfHerRoundTrip_AndTheInboundStaysBooked()
        {
            var home = await HomeAsync();
            await RunningProgramFixture.TapTileAsync(home, StaffResources.Employee_Portal_Flights);
            var travels = await RunningProgramFixture.ShownAsync<MainTravelsViewModel>();
            await travels.LoadMainData.Task;
            await travels.CmdGoBooking.ExecuteAsync();
            var bookings = await RunningProgramFixture.ShownAsync<BookingListViewModel>();
            await bookings.LoadBookingDataTask.Task;
            var roundTrip = bookings.BookingList.Single(booking => booking.Id == SeedBookingId);
            await bookings.CmdItemSelected.ExecuteAsync(roundTrip);
            var detail = await RunningProgramFixture.ShownAsync<BookingDetailViewModel>();
            await RunningProgramFixture.Until(() => detail.IsCancelOutboundVisible && !detail.IsBusy ? detail : null);

            await detail.CmdCancelOutboundFlight.ExecuteAsync();

            // Back on her bookings, reloaded: the booking is partly cancelled; opened again, only
            // its inbound leg can still be cancelled.
            bookings = await RunningProgramFixture.ShownAsync<BookingListViewModel>();
            roundTrip = await RunningProgramFixture.Until(() => bookings.BookingList.FirstOrDefault(booking => booking.Id == SeedBookingId && booking.BookingStatus == TravelStatus.PartiallyCancelledDeparture));
            await bookings.CmdItemSelected.ExecuteAsync(roundTrip);
            detail = await RunningProgramFixture.ShownAsync<BookingDetailViewModel>();
            await RunningProgramFixture.Until(() => detail.IsCancelOutboundVisible && !detail.IsBusy ? detail : null);
            Assert.False(detail.CmdCancelOutboundFlight.CanExecute());
            Assert.True(detail.CmdCancelInboundFlight.CanExecute());
        }

        private static readonly Guid SeedBookingId = new Guid("7c0e5b44-2f6a-4d1e-9b3c-000000000301");

        /// <summary>
        /// Her home once it has loaded (its tiles wait while it is busy).
        /// </summary>
        private async Task<StaffHomeViewModel> HomeAsync()
        {
            var home = await _program.SignedInAsync<StaffHomeViewModel>(StaffEmail);
            return await RunningProgramFixture.Until(() => home.IsBusy ? null : home);
        }
    }
}
