using System;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Forms.Controls.GridView;
using Gardaria.Employee.Forms.Controls.Loading;
using Gardaria.Employee.Forms.Controls.Reporting.Common;
using Gardaria.Employee.Forms.Pages.Base;
using Gardaria.Employee.MVVM.ViewModels;
using Gardaria.Employee.MVVM.ViewModels.News;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.MVVM.Models;
using Gardaria.Employee.Staff.MVVM.Models.Expenses;
using Gardaria.Employee.Staff.MVVM.Models.MyBookings;
using Gardaria.Employee.Staff.MVVM.Models.Travels;
using Gardaria.Employee.Staff.MVVM.ViewModels.Expenses;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels.Booking;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels.RequestStandby;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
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

            // She pulls the list: the news are read again from the back end into a new list, and
            // the spinner stops.
            var list = RunningProgramFixture.ShownPage().Descendants().OfType<ListView>().Single();
            var shown = await RunningProgramFixture.Until(() => !news.IsLoadingNextPage && list.ItemsSource == news.NewsList ? list.ItemsSource : null);
            _program.OnMainThread(list.SendRefreshing);
            await RunningProgramFixture.Until(() => list.ItemsSource != shown && !list.IsRefreshing ? list : null);
        }

        [Fact]
        public async Task Expenses_SheCancelsHerPendingNote_FromItsDetail()
        {
            var home = await HomeAsync();

            await RunningProgramFixture.TapTileAsync(home, StaffResources.Employee_Portal_Expenses);
            var expenses = await RunningProgramFixture.ShownAsync<ExpensesListViewModel>();
            var list = RunningProgramFixture.ShownPage().Descendants().OfType<ListView>().Single();
            var row = await RunningProgramFixture.Until(() => list.ItemsSource?.Cast<ExpensesListItem>().ToList().FindIndex(note => note.RequestNumber == "NG-00013") is int index && index >= 0 ? ((ViewCell)((ITemplatedItemsView<Cell>)list).TemplatedItems[index]).View : null);
            await TapAsync(_program, row.Descendants().OfType<View>().First(view => view.GestureRecognizers.OfType<TapGestureRecognizer>().Any()));
            await RunningProgramFixture.ShownAsync<ExpenseDetailViewModel>();

            await TapTextAsync(_program, StaffResources.Expenses_Swipe_Cancel_Label);

            // The detail closes and the list, reloaded, shows the note cancelled.
            await RunningProgramFixture.ShownAsync<ExpensesListViewModel>();
            await RunningProgramFixture.Until(() => expenses.Expenses.FirstOrDefault(note => note.RequestNumber == "NG-00013" && note.Value.Estado == ExpenseStatus.Cancelled));
        }

        [Fact]
        public async Task Travels_SheMovesHerRoundTrip_CancelsItsOutboundLeg_AndThenTheWholeBooking_WithTheButtonsOfItsDetail()
        {
            // She moves both legs, the outbound to the afternoon flight of its day and the return
            // to the evening one; opened again, the booking shows the flights she picked.
            await OpenBookingAsync(await MyBookingsAsync(), SeedBookingId);
            await TapTextAsync(_program, StaffResources.Travels_Continue);
            await RunningProgramFixture.ShownAsync<BookingMoveOutboundViewModel>();
            await TapFlightAsync(_program, "GD2105", DateTime.Today.AddDays(10));
            await RunningProgramFixture.ShownAsync<BookingMoveInboundViewModel>();
            await TapFlightAsync(_program, "GD2110", DateTime.Today.AddDays(17));
            await RunningProgramFixture.ShownAsync<BookingMoveConfirmationViewModel>();
            await TapTextAsync(_program, StaffResources.Travels_My_Reservations);
            var detail = await OpenBookingAsync(await RunningProgramFixture.ShownAsync<BookingListViewModel>(), SeedBookingId);
            Assert.Equal(("GD2105", "GD2110"), (detail.OutboundFlightNumber, detail.InboundFlightNumber));

            // She cancels the outbound leg; opened again, the booking shows it cancelled, and she
            // cancels the whole booking.
            await TapTextAsync(_program, StaffResources.Booking_Cancel_Oubound);
            await OpenBookingAsync(await RunningProgramFixture.ShownAsync<BookingListViewModel>(), SeedBookingId, TravelStatus.PartiallyCancelledDeparture);
            await TapTextAsync(_program, StaffResources.Booking_Detail_Canceled_Departure, tapped: false);
            await TapTextAsync(_program, Resources.AppResources.Dialog_CancelButton);
            var bookings = await RunningProgramFixture.ShownAsync<BookingListViewModel>();
            await RunningProgramFixture.Until(() => bookings.BookingList.FirstOrDefault(booking => booking.Id == SeedBookingId && booking.BookingStatus == TravelStatus.Cancelled));
        }

        [Fact]
        public async Task Travels_HerDraft_GetsAPassenger_IsSaved_AndIsPaid_WithTheButtonsOfItsDetail()
        {
            // She adds her daughter to the draft's passengers and saves it; opened again, the draft
            // holds both.
            var detail = await OpenBookingAsync(await MyBookingsAsync(), SeedDraftId);
            await TapTextAsync(_program, StaffResources.Travels_Pax_Passengers);
            await RunningProgramFixture.ShownAsync<TravelsPaxViewModel>();
            await TapPassengerAsync(_program, "Lucía");
            await TapTextAsync(_program, StaffResources.Travels_Continue);
            await RunningProgramFixture.Until(() => RunningProgramFixture.Shown() == detail && detail.Passengers.Count == 2 ? detail : null);
            await TapTextAsync(_program, StaffResources.Travels_Add_New_Pax_Save_Button);
            detail = await OpenBookingAsync(await RunningProgramFixture.ShownAsync<BookingListViewModel>(), SeedDraftId);
            Assert.Equal(new[] { "Pedro", "Lucía" }, detail.Passengers.Select(passenger => passenger.Name));

            // The back end holds it with its amount per passenger, 20 €.
            using var client = RunningProgramFixture.BackendClient(StaffEmail);
            var stored = JObject.Parse(await client.GetStringAsync($"http://127.0.0.1:5080/Gardaria.GardariaUp.WebAPI/api/v1/travels?travelId={SeedDraftId}"));
            Assert.Equal(20m, (decimal)stored["TotalRetribution"]);

            // She edits it to the dearer flight to Paris, 40 € a passenger, and saves it; the back
            // end holds the new flight at its amount.
            await TapTextAsync(_program, StaffResources.Booking_Detail_Edit);
            var search = await RunningProgramFixture.ShownAsync<TravelsSearchFlightViewModel>();
            await (await RunningProgramFixture.Until(() => search.LoadDataTask)).Task;

            // On the destination list she taps the destination, searches, and taps the outbound flight.
            async Task SearchToAsync(string destination, string flight, int days)
            {
                await RunningProgramFixture.ShownAsync<TravelsSelectDestinationAirportViewModel>();
                await TapAirportAsync(_program, destination);
                await RunningProgramFixture.Until(() => RunningProgramFixture.Shown() == search && search.DestinationIata == destination ? search : null);
                await TapTextAsync(_program, StaffResources.FilterMenu_Search);
                await RunningProgramFixture.ShownAsync<TravelsSelectOutboundFlightViewModel>();
                await TapFlightAsync(_program, flight, DateTime.Today.AddDays(days));
            }

            await TapTextAsync(_program, "PMI");
            await SearchToAsync("CDG", "GD6201", 20);
            await RunningProgramFixture.Until(() => RunningProgramFixture.Shown() == detail && detail.OutboundFlightNumber == "GD6201" ? detail : null);
            await TapTextAsync(_program, StaffResources.Travels_Add_New_Pax_Save_Button);
            detail = await OpenBookingAsync(await RunningProgramFixture.ShownAsync<BookingListViewModel>(), SeedDraftId);
            stored = JObject.Parse(await client.GetStringAsync($"http://127.0.0.1:5080/Gardaria.GardariaUp.WebAPI/api/v1/travels?travelId={SeedDraftId}"));
            Assert.Equal(("CDG", "GD6201", 40m), ((string)stored["Destination"]["Id"], (string)stored["OutboundFlight"]["FlightNumber"], (decimal)stored["TotalRetribution"]));

            // She pays it, the payment page showing that amount; her bookings show it sent.
            await TapTextAsync(_program, StaffResources.Travels_Continue);
            await RunningProgramFixture.ShownAsync<TravelsPaymentViewModel>();
            Assert.Equal(string.Format(StaffResources.Amount_Euro, 40.0), PerPassenger());
            await PayAsync(_program);
            await RunningProgramFixture.ShownAsync<TravelsConfirmationViewModel>();
            await TapTextAsync(_program, StaffResources.Travels_My_Reservations);
            var bookings = await RunningProgramFixture.ShownAsync<BookingListViewModel>();
            await RunningProgramFixture.Until(() => bookings.BookingList.FirstOrDefault(booking => booking.Id == SeedDraftId && booking.BookingStatus == TravelStatus.Saved));

            // She books a round trip to Madrid for Pedro, 25 € a leg, and saves it as a draft on the
            // payment page; opened from her bookings and paid, its payment page shows the amount
            // per passenger of both legs, and the back end holds it sent at that amount.
            await TravelsAsync();
            await TapTextAsync(_program, StaffResources.Travels_Search_Flight_Standby);
            search = await RunningProgramFixture.ShownAsync<TravelsSearchFlightViewModel>();
            await (await RunningProgramFixture.Until(() => search.LoadDataTask)).Task;
            await TapTextAsync(_program, StaffResources.Travels_Search_Flight_RoundedTrip);
            await TapTextAsync(_program, StaffResources.Travels_Airports_List_Origin_Title);
            await RunningProgramFixture.ShownAsync<TravelsSelectOriginAirportViewModel>();
            await TapAirportAsync(_program, "BCN");
            await SearchToAsync("MAD", "GD2101", 5);
            await RunningProgramFixture.ShownAsync<TravelsSelectInboundFlightViewModel>();
            await TapFlightAsync(_program, "GD2110", DateTime.Today.AddDays(6));
            await RunningProgramFixture.ShownAsync<TravelsPaxViewModel>();
            await TapPassengerAsync(_program, "Pedro");
            await TapTextAsync(_program, StaffResources.Travels_Continue);
            await RunningProgramFixture.ShownAsync<TravelsPaymentViewModel>();
            await TapTextAsync(_program, Resources.AppResources.Dialog_ConfirmButton);
            bookings = await RunningProgramFixture.ShownAsync<BookingListViewModel>();
            var draft = await RunningProgramFixture.Until(() => bookings.BookingList?.FirstOrDefault(booking => booking.BookingStatus == TravelStatus.Draft && booking.DestinationAirportIata == "MAD"));
            await OpenBookingAsync(bookings, draft.Id);
            await TapTextAsync(_program, StaffResources.Travels_Continue);
            await RunningProgramFixture.ShownAsync<TravelsPaymentViewModel>();
            Assert.Equal(string.Format(StaffResources.Amount_Euro, 50.0), PerPassenger());
            await PayAsync(_program);
            await RunningProgramFixture.ShownAsync<TravelsConfirmationViewModel>();
            stored = JObject.Parse(await client.GetStringAsync($"http://127.0.0.1:5080/Gardaria.GardariaUp.WebAPI/api/v1/travels?travelId={draft.Id}"));
            Assert.Equal(("2", 50m), ((string)stored["Status"], (decimal)stored["TotalRetribution"]));
        }

        private static readonly Guid SeedBookingId = new Guid("7c0e5b44-2f6a-4d1e-9b3c-000000000301");
        private static readonly Guid SeedDraftId = new Guid("7c0e5b44-2f6a-4d1e-9b3c-000000000302");

        /// <summary>
        /// Her bookings, opened from the travels tile of her home.
        /// </summary>
        private async Task<BookingListViewModel> MyBookingsAsync()
        {
            await TravelsAsync();
            await TapTextAsync(_program, StaffResources.Travels_My_Reservations);
            return await RunningProgramFixture.ShownAsync<BookingListViewModel>();
        }

        /// <summary>
        /// Her travels page, opened from the travels tile of her home, once loaded.
        /// </summary>
        private async Task TravelsAsync()
        {
            await RunningProgramFixture.TapTileAsync(await HomeAsync(), StaffResources.Employee_Portal_Flights);
            await (await RunningProgramFixture.ShownAsync<MainTravelsViewModel>()).LoadMainData.Task;
        }

        /// <summary>
        /// Taps the row of the airport <paramref name="iata"/> on the airport page shown, once listed.
        /// </summary>
        internal static async Task TapAirportAsync(RunningProgramFixture program, string iata)
        {
            var airports = RunningProgramFixture.ShownPage().Descendants().OfType<ListView>().Single();
            await RunningProgramFixture.Until(() => airports.ItemsSource?.Cast<ResponseAirportsDto>().FirstOrDefault(airport => airport.Id == iata));
            await TapAsync(program, airports, () => airports.NotifyRowTapped(airports.ItemsSource.Cast<ResponseAirportsDto>().ToList().FindIndex(airport => airport.Id == iata)));
        }

        /// <summary>
        /// Taps the row of the booking among the rows her list shows (once it shows
        /// <paramref name="status"/>, if given) and returns its detail once loaded.
        /// </summary>
        private async Task<BookingDetailViewModel> OpenBookingAsync(BookingListViewModel bookings, Guid id, TravelStatus? status = null)
        {
            var list = (await RunningProgramFixture.Until(() => RunningProgramFixture.ShownPage() is { BindingContext: var shown } page && shown == bookings ? page : null)).Descendants().OfType<ListView>().Single();
            bool Wanted(BookingInfoListItem booking) => booking.Id == id && (status == null || booking.BookingStatus == status);
            for (var tapped = false; !tapped;)
            {
                // A reload can replace the rows between her look and her tap: she looks again.
                await RunningProgramFixture.Until(() => list.ItemsSource?.Cast<BookingInfoListItem>().FirstOrDefault(Wanted));
                await TapAsync(_program, list, () =>
                {
                    var index = list.ItemsSource.Cast<BookingInfoListItem>().ToList().FindIndex(Wanted);
                    if (tapped = index >= 0)
                        list.NotifyRowTapped(index);
                });
            }
            var detail = await RunningProgramFixture.ShownAsync<BookingDetailViewModel>();
            await (await RunningProgramFixture.Until(() => detail.LoadDetailBookingDataTask)).Task;
            return detail;
        }

        /// <summary>
        /// Whether the element is on the page shown: it and every layout holding it visible.
        /// </summary>
        private static bool OnScreen(Element element) => element is Page || (element is not VisualElement { IsVisible: false } && element?.Parent != null && OnScreen(element.Parent));

        /// <summary>
        /// Taps the view as her finger does (or does <paramref name="tap"/> on it), once it is on
        /// screen, enabled, and no loading overlay covers the page: seen so in the same turn of the
        /// main thread as the tap, which a reload started in between would otherwise precede.
        /// </summary>
        internal static async Task TapAsync(RunningProgramFixture program, View view, Action tap = null)
        {
            var page = RunningProgramFixture.ShownPage();
            await RunningProgramFixture.Until(() =>
            {
                if (!OnScreen(view) || !view.IsEnabled || page.Descendants().OfType<LoadingOverlay>().Any(OnScreen))
                {
                    return null;
                }

                (tap ?? (() => view.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(view)))();
                return view;
            });
        }

        /// <summary>
        /// Taps the control showing <paramref name="text"/> on the page shown: the button, or the
        /// nearest view around the text that takes taps. When not <paramref name="tapped"/>, only
        /// waits for the text to show.
        /// </summary>
        internal static async Task TapTextAsync(RunningProgramFixture program, string text, bool tapped = true)
        {
            var view = await RunningProgramFixture.Until(() => RunningProgramFixture.ShownPage().Descendants().OfType<View>().FirstOrDefault(shown => ((shown as Label)?.Text ?? (shown as Button)?.Text) == text && OnScreen(shown)));
            if (view is Button button)
            {
                await TapAsync(program, button, ((IButtonController)button).SendClicked);
                return;
            }

            while (tapped && !view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
            {
                view = (View)view.Parent;
            }

            if (tapped)
            {
                await TapAsync(program, view);
            }
        }

        /// <summary>
        /// Taps the day's tile of the flight page shown, once it has loaded its days and flights,
        /// then the row of its flight.
        /// </summary>
        internal static async Task TapFlightAsync(RunningProgramFixture program, string number, DateTime day)
        {
            var flights = (Staff.MVVM.ViewModels.Base.BaseSelectFlightViewModel)RunningProgramFixture.Shown();
            await (await RunningProgramFixture.Until(() => flights.LoadBlankDaysTask)).Task;
            await (await RunningProgramFixture.Until(() => flights.LoadFlightTask)).Task;
            var tile = await RunningProgramFixture.Until(() => RunningProgramFixture.ShownPage().Descendants().OfType<View>().FirstOrDefault(view => view.BindingContext is SelectFlightDay shown && shown.Value.Date == day && view.GestureRecognizers.Any()));
            await TapAsync(program, tile);
            var list = RunningProgramFixture.ShownPage().Descendants().OfType<ListView>().Single();
            bool Wanted(SelectFlightItem shown) => shown.FlightNumber == number && shown.Value.Departure.Date == day;
            await RunningProgramFixture.Until(() => list.ItemsSource?.Cast<SelectFlightItem>().FirstOrDefault(Wanted));
            await TapAsync(program, list, () => list.NotifyRowTapped(list.ItemsSource.Cast<SelectFlightItem>().ToList().FindIndex(Wanted)));
        }

        /// <summary>
        /// The amount per passenger the payment page shown gives.
        /// </summary>
        internal static string PerPassenger() => ((StackLayout)RunningProgramFixture.ShownPage().Descendants().OfType<Label>().First(label => label.Text == StaffResources.Travels_Total_Pax_Rates).Parent).Children.OfType<Label>().Last().Text;

        /// <summary>
        /// Taps the card of the passenger named <paramref name="name"/> on the passengers page.
        /// </summary>
        internal static async Task TapPassengerAsync(RunningProgramFixture program, string name)
        {
            var list = RunningProgramFixture.ShownPage().Descendants().OfType<GridView>().First();
            var card = await RunningProgramFixture.Until(() => list.ItemsSource?.Cast<BeneficiaryExtended>().ToList().FindIndex(shown => shown.Name == name) is int index && index >= 0 ? ((ViewCell)list.TemplatedItems[index]).View : null);
            await TapAsync(program, card.Descendants().OfType<View>().First(view => view.GestureRecognizers.Any()));
        }

        /// <summary>
        /// Pays on the payment page shown as she does: picks MasterCard in the card kinds' list,
        /// and once the form shows it, types the card into the form and clicks Continue.
        /// </summary>
        internal static async Task PayAsync(RunningProgramFixture program)
        {
            var page = RunningProgramFixture.ShownPage();
            await TapAsync(program, (View)page.FindByName<View>("cardTypeEntry").Parent);
            var cards = await RunningProgramFixture.ShownAsync<SelectionViewModel>();
            var kinds = (MvxBasePage)RunningProgramFixture.ShownPage();
            var list = kinds.Descendants().OfType<ListView>().Single();
            program.OnMainThread(() => list.NotifyRowTapped(cards.ItemList.IndexOf(cards.ItemList.First(card => card.Caption == StaffResources.Travels_CardType_MasterCard))));
            program.OnMainThread(((IMenuItemController)kinds.NavigationBarItems.Single(item => item.Text == "Ok")).Activate);
            await RunningProgramFixture.Until(() => RunningProgramFixture.ShownPage() == page && !string.IsNullOrEmpty(page.FindByName<BaseEntryWithErrorControl>("cardTypeEntry").Text) ? page : null);
            program.OnMainThread(() =>
            {
                page.FindByName<BaseEntryWithErrorControl>("cardNumberEntry").Entry.Text = "5555555555554444";
                page.FindByName<BaseEntryWithErrorControl>("cardOwnerEntry").Entry.Text = "Ana Garcia";
                page.FindByName<BaseEntryWithErrorControl>("cardOwnerExpirationEnty").Entry.Text = "12/30";
                page.FindByName<BaseEntryWithErrorControl>("cardOwnerCVVEntry").Entry.Text = "123";
            });
            await TapTextAsync(program, StaffResources.Travels_Continue);
        }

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
