/*
 * Runs the staff member's jobs end to end against one running program shared by the collection
 * fixture: signing in, tapping home tiles, filling pages through their view models and controls,
 * then reading results back from lists, popups, Android notifications or the back end. Each step
 * runs a command or sends a click, often on the main thread, then waits through Until for the next
 * view model, page or popup before going on. NewNoteAsync and HolidaysFromHerNotificationAsync
 * open the starting points that several tests share. A second class checks, without the running
 * program, that each deep link matches exactly one route attribute, and checks the e-mail rule of
 * the passengers step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using NotificationManager = Android.App.NotificationManager;
using Firebase.Messaging;
using Gardaria.Employee.Droid.Services;
using Gardaria.Employee.Forms.Controls.Reporting.Common;
using Gardaria.Employee.Forms.Dialogs;
using Gardaria.Employee.Forms.Pages;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.MVVM.ViewModels;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;
using Gardaria.Employee.Notify.MVVM.ViewModels.FlightReport;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Forms.Controls.Modals.Dialogs.QuestionDialogs;
using Gardaria.Employee.Staff.MVVM.ViewModels.Expenses;
using Gardaria.Employee.Staff.MVVM.ViewModels.Holidays;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels.Booking;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels.RequestStandby;
using MvvmCross;
using MvvmCross.ViewModels;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using StaffHomeViewModel = Gardaria.Employee.Staff.MVVM.HomeViewModel;
using StaffResources = Gardaria.Employee.Staff.Resources.AppResources;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// The staff member's jobs, each from her home in the running program: the tiles, or a link
    /// one of her notifications carries.
    /// </summary>
    [Collection(RunningProgramCollection.Name)]
    public class StaffJobsFromTheHomeTests
    {
        /// <summary>
        /// The signed-in staff member; the travels test also expects it as the passengers step's
        /// contact e-mail and in the confirmation's mail disclaimer, so those checks rest on her
        /// profile carrying this address.
        /// </summary>
        private const string StaffEmail = "ana.garcia@airline.example";
        /// <summary>
        /// The one program that xUnit shares across the collection, so whoever is signed in and
        /// whatever page is shown at the end of one test is where the next one starts; tests
        /// therefore call SignedInAsync or SignedOutAsync before anything else.
        /// </summary>
        private readonly RunningProgramFixture _program;

        public StaffJobsFromTheHomeTests(RunningProgramFixture program)
        {
            _program = program;
        }

        [Fact]
        public async Task Home_ShowsHerTiles_TheWalkthroughOfHerModules_AndSubscribesHerToNotifications()
        {
            // The walkthrough shows on the first home after she signs in.
            await _program.SignedOutAsync();
            var home = await _program.SignedInAsync<StaffHomeViewModel>(StaffEmail);

            // Both conditions must hold before the tiles are read: the modules list fills
            // asynchronously, and the IsSubscribed flag in Xamarin.Essentials preferences turns
            // true once the notification subscription is done.
            await Until(() => home.Modules.Any() && Preferences.Get("IsSubscribed", false));
            // Only tiles that are both visible and enabled count, and their order matters, because
            // Assert.Equal compares the sequences position by position.
            Assert.Equal(new[] { StaffResources.Employee_Portal_Flights, StaffResources.Employee_Portal_Expenses, StaffResources.Employee_Portal_Holidays, StaffResources.My_Gardaria, StaffResources.DoGood, StaffResources.HoopCarpool, StaffResources.HelpDesk },
                         home.Modules.Where(tile => tile.IsVisible && tile.IsEnabled).Select(tile => tile.Name));
            // The walkthrough is looked for anywhere in the popup stack, not only on top, since
            // other popups may sit above it.
            var walkthrough = await Until(() => PopupNavigation.Instance.PopupStack.OfType<WalkthroughPage>().FirstOrDefault());
            // The slides are expected in the order title 3, 1, 2, not in the order of their
            // resource numbers.
            Assert.Equal(new[] { Resources.AppResources.Walkthrough_Staff_Title_3, Resources.AppResources.Walkthrough_Staff_Title_1, Resources.AppResources.Walkthrough_Staff_Title_2 },
                         walkthrough.WalkthroughList.Select(slide => slide.Title));
        }

        [Fact]
        public async Task Travels_ARoundTripStandbyBookingWithHerOwnContactDetails_IsPaidConfirmedAndListed()
        {
            var home = await _program.SignedInAsync<StaffHomeViewModel>(StaffEmail);
            await RunningProgramFixture.TapTileAsync(home, StaffResources.Employee_Portal_Flights);
            var travels = await RunningProgramFixture.ShownAsync<MainTravelsViewModel>();
            // The main travels data must finish loading before the standby option is tapped, or
            // the tap may land on a page that is still empty.
            await travels.LoadMainData.Task;

            // She leaves the search page's dates as they open, today, and picks the days on the
            // flight pages, on a route that does not fly today: to London on Tuesdays, Thursdays
            // and Saturdays (55 € a leg), else to Rome (45 € a leg).
            var toLondon = DateTime.Today.DayOfWeek is not (DayOfWeek.Tuesday or DayOfWeek.Thursday or DayOfWeek.Saturday);
            // Example: on a Monday toLondon is true, so the route is LGW with GD7101 out, GD7102
            // back and 55 a leg; on a Tuesday it is FCO with GD5401, GD5402 and 45.
            var (destination, outbound, inbound, fare) = toLondon ? ("LGW", "GD7101", "GD7102", 55.0) : ("FCO", "GD5401", "GD5402", 45.0);
            // A day flies when its being a Tuesday, Thursday or Saturday agrees with toLondon: for
            // London only those three days match, for Rome only the other four.
            bool Flies(DateTime day) => (day.DayOfWeek is DayOfWeek.Tuesday or DayOfWeek.Thursday or DayOfWeek.Saturday) == toLondon;
            // The outbound day is the first flying day from tomorrow on; e.g. a Monday gives
            // Tuesday out and then Thursday back, a Tuesday gives Wednesday out and Friday back.
            // Seven days always hold at least one match.
            var outboundDay = Enumerable.Range(1, 7).Select(days => DateTime.Today.AddDays(days)).First(Flies);
            var inboundDay = Enumerable.Range(1, 7).Select(days => outboundDay.AddDays(days)).First(Flies);

            await StaffBackendJobTests.TapTextAsync(_program, StaffResources.Travels_Search_Flight_Standby);
            var search = await RunningProgramFixture.ShownAsync<TravelsSearchFlightViewModel>();
            // LoadDataTask is null until the search view model starts its load, so Until waits for
            // the notify task to exist and the test then awaits its inner Task.
            await (await Until(() => search.LoadDataTask)).Task;
            await StaffBackendJobTests.TapTextAsync(_program, StaffResources.Travels_Search_Flight_RoundedTrip);
            await StaffBackendJobTests.TapTextAsync(_program, StaffResources.Travels_Airports_List_Origin_Title);
            await RunningProgramFixture.ShownAsync<TravelsSelectOriginAirportViewModel>();
            await StaffBackendJobTests.TapAirportAsync(_program, "BCN");
            await RunningProgramFixture.ShownAsync<TravelsSelectDestinationAirportViewModel>();
            await StaffBackendJobTests.TapAirportAsync(_program, destination);
            // Picking the destination closes both airport pages; this waits until the search page
            // is on top again with the chosen IATA code set before Search is tapped.
            await Until(() => RunningProgramFixture.Shown() == search && search.DestinationIata == destination ? search : null);
            await StaffBackendJobTests.TapTextAsync(_program, StaffResources.FilterMenu_Search);
            await RunningProgramFixture.ShownAsync<TravelsSelectOutboundFlightViewModel>();
            // The flight is picked by its number and the day computed above, so the outbound and
            // inbound days must be ones the route flies.
            await StaffBackendJobTests.TapFlightAsync(_program, outbound, outboundDay);
            await RunningProgramFixture.ShownAsync<TravelsSelectInboundFlightViewModel>();
            await StaffBackendJobTests.TapFlightAsync(_program, inbound, inboundDay);

            // Her own details, as her profile gives them, pass the passengers step's checks.
            var passengers = await RunningProgramFixture.ShownAsync<TravelsPaxViewModel>();
            // The tuple compares e-mail and phone in one assertion; both come prefilled from her
            // profile, nothing is typed on this step.
            Assert.Equal((StaffEmail, "+34600000010"), (passengers.ContactData.Email, passengers.ContactData.Phone));
            await StaffBackendJobTests.TapPassengerAsync(_program, "Pedro");
            await StaffBackendJobTests.TapTextAsync(_program, StaffResources.Travels_Continue);

            await RunningProgramFixture.ShownAsync<TravelsPaymentViewModel>();
            // Two legs at the route's fare per passenger, e.g. 2 × 55 = 110 for London, formatted
            // with the Amount_Euro resource exactly as the payment page shows it.
            Assert.Equal(string.Format(StaffResources.Amount_Euro, 2 * fare), StaffBackendJobTests.PerPassenger());
            await StaffBackendJobTests.PayAsync(_program);
            var confirmation = await RunningProgramFixture.ShownAsync<TravelsConfirmationViewModel>();
            Assert.Contains(StaffEmail, confirmation.MailSentDisclaimer);
            await StaffBackendJobTests.TapTextAsync(_program, StaffResources.Travels_My_Reservations);
            var bookings = await RunningProgramFixture.ShownAsync<BookingListViewModel>();
            await (await Until(() => bookings.LoadBookingDataTask)).Task;
            // Only bookings with a flight date on the BCN to destination route are kept; the list
            // can hold other bookings of hers, which this filter leaves out.
            var listed = bookings.BookingList.Where(booking => booking.FlightDate != null && booking.OriginAirportIata == "BCN" && booking.DestinationAirportIata == destination).ToList();

            // Read back, the booking holds both legs, the card she paid with and the amount per
            // passenger her payment page showed.
            var readBack = await Task.WhenAll(listed.Select(booking => Mvx.IoCProvider.Resolve<IManagementTravels>().GetTravelDetail(booking.Id.ToString())));
            // Of the bookings read back on the route, exactly one must have the inbound flight
            // number picked above, or Single fails the test.
            var booked = readBack.Single(travel => travel.InboundFlight?.FlightNumber == inbound);
            // The stored total is compared as a decimal, e.g. 110 for London, together with the
            // MasterCard card and the round-trip type.
            Assert.Equal((CardType.MasterCard, FlightType.RoundTrip, (decimal)(2 * fare)), (booked.Card.Type, booked.FlightType, booked.TotalRetribution));
        }

        [Fact]
        public async Task Expenses_LinesDatedFourMonthsAgoOrCostingNothingAreRefused_AndAGoodTwoLineNoteWithAnAttachmentIsSent_AndSheRejectsHerTeamsNoteWithAComment()
        {
            // Points GARDARIA_PICK_FILE at an image in the Android project's drawables, found from
            // the repository root, before the gallery button is tapped below.
            Environment.SetEnvironmentVariable("GARDARIA_PICK_FILE", Path.Combine(RepositoryRoot(), "Gardaria.Employee.Droid", "Resources", "drawable", "airplane.png"));
            var (list, sending, note) = await NewNoteAsync("Comidas");
            // The note's request numbers before sending, so the new one can be told from them once
            // the list reloads.
            var before = list.Expenses.Select(item => item.RequestNumber).ToList();

            foreach (var reason in new[] { "Comida con cliente", "Cena con cliente" })
            {
                // Not awaited here: the command ends only when the line page closes after a good
                // save, which happens at the end of this loop pass.
                var adding = note.CmdCreateNewExpenseLine.ExecuteAsync();
                var line = await RunningProgramFixture.ShownAsync<ExpensesLineViewModel>();
                var page = RunningProgramFixture.ShownPage();
                var date = page.FindByName<DatePickerWithYellowLine>("Date");
                var cost = page.FindByName<BaseEntryWithErrorControl>("Cost");
                // The reason entry has no name on the page, so it is picked as the only error
                // entry whose placeholder is the concepts text.
                var reasonEntry = page.Descendants().OfType<BaseEntryWithErrorControl>().Single(entry => entry.PlaceholderText == StaffResources.Expenses_Concepts);

                // All three fields are set on the main thread in one tuple assignment; a date four
                // months back must be refused with the incorrect-date error.
                _program.OnMainThread(() => (reasonEntry.Entry.Text, date.Date, cost.Entry.Text) = (reason, DateTime.Today.AddMonths(-4), "12,50"));
                await line.CmdSaveLine.ExecuteAsync();
                await Until(() => date.ErrorText == StaffResources.Expenses_Line_Error_Date_Incorrect);

                // The date is now valid (yesterday) but the cost is zero, which must be refused
                // with the format error instead.
                _program.OnMainThread(() => (date.Date, cost.Entry.Text) = (DateTime.Today.AddDays(-1), "0"));
                await line.CmdSaveLine.ExecuteAsync();
                await Until(() => cost.ErrorText == StaffResources.Expenses_Line_Error_Format);
                // Both refusals must leave the line page on top; the line is not saved yet.
                Assert.Same(line, RunningProgramFixture.Shown());

                // The decimal comma is used, so two lines of 12,50 add up to 25,00, which the sent
                // note's amount is later checked to contain.
                _program.OnMainThread(() => cost.Entry.Text = "12,50");
                await line.CmdSaveLine.ExecuteAsync();
                // The save succeeded and closed the line page, so the add command started above
                // now completes.
                await adding;
            }

            await _program.Tap(() => note.AddAttachment.ExecuteAsync());
            var attach = await ShownPopupAsync<AttachDialog>();
            // The gallery button is clicked through IButtonController.SendClicked, as a user's tap
            // would be, on the main thread.
            _program.OnMainThread(((IButtonController)attach.Descendants().OfType<Button>().First(button => button.Text == AttachDialog.GalleryText)).SendClicked);
            // The note is sent only after its attachments collection reaches two items.
            await Until(() => note.AttachmentsCollection.Count == 2);
            await note.CmdSendExpense.ExecuteAsync();
            // The sending task started in NewNoteAsync ends once the note is sent and its page has
            // closed.
            await sending;

            list = await RunningProgramFixture.ShownAsync<ExpensesListViewModel>();
            // The sent note is the first listed item whose request number was not in the list
            // before sending.
            var sent = await Until(() => list.Expenses.FirstOrDefault(item => !before.Contains(item.RequestNumber)));
            Assert.Equal(Staff.Entities.Enums.ExpenseStatus.Pending, sent.State);
            // Both lines of 12,50 summed, checked as text that contains 25.
            Assert.Contains("25", sent.Amount);

            // Her team's note NG-00011, rejected on its page: the dialog refuses an empty comment
            // and sends the one she types; her tasks, reloaded, show the note rejected with it.
            var myTasks = RunningProgramFixture.ShownPage().Descendants().OfType<Button>().Single(button => button.Text == StaffResources.Employee_My_Tasks);
            _program.OnMainThread(((IButtonController)myTasks).SendClicked);
            var tasks = await RunningProgramFixture.ShownAsync<ExpensesMyTasksViewModel>();
            await (await Until(() => tasks.LoadMyExpensesTasks)).Task;
            var rows = RunningProgramFixture.ShownPage().FindByName<ListView>("MyTasksListView");
            // The row is tapped by its index in the list's items source, found through its request
            // number, since the test cannot touch the native row.
            _program.OnMainThread(() => rows.NotifyRowTapped(rows.ItemsSource.Cast<object>().ToList().FindIndex(row => ((Staff.MVVM.Models.Expenses.ExpensesListItem)row).RequestNumber == "NG-00011")));
            var team = await RunningProgramFixture.ShownAsync<ExpensesMyTasksLineViewModel>();
            await (await Until(() => team.LoadDataTask)).Task;
            var taskPage = RunningProgramFixture.ShownPage();
            // The reject dialog is a view on the task page itself, not a popup.
            var dialog = taskPage.FindByName<View>("RejectDialog");
            var accept = dialog.Descendants().OfType<Button>().Single(button => button.Text == Resources.AppResources.Dialog_AcceptButton);
            // The first button on the page carrying the cancel text opens the reject dialog, which
            // the next line waits for.
            _program.OnMainThread(((IButtonController)taskPage.Descendants().OfType<Button>().First(button => button.Text == Resources.AppResources.Dialog_CancelButton)).SendClicked);
            await Until(() => dialog.IsVisible);
            // Accepting with an empty comment must show the required-field label and keep the
            // dialog open.
            _program.OnMainThread(((IButtonController)accept).SendClicked);
            await Until(() => dialog.Descendants().OfType<Label>().Single(label => label.Text == Resources.AppResources.Form_Required_Field_Message).IsVisible);
            Assert.True(dialog.IsVisible);
            _program.OnMainThread(() =>
            {
                // The comment is typed and accept clicked in one main-thread action, so the
                // binding holds the text when the command reads it.
                dialog.Descendants().OfType<Editor>().Single().Text = "Falta el ticket de la cena.";
                ((IButtonController)accept).SendClicked();
            });
            // Waits until the tasks list is on top again and holds NG-00011 as denied, which needs
            // the reloaded tasks.
            var rejected = await Until(() => RunningProgramFixture.Shown() == tasks ? tasks.ExpensesTasks.FirstOrDefault(task => task.RequestNumber == "NG-00011" && task.State == Staff.Entities.Enums.ExpenseStatus.Denied) : null);
            Assert.Equal("Falta el ticket de la cena.", rejected.RejectedComment);
        }

        [Fact]
        public async Task Expenses_AHotelLineSavedWithoutItsExpedient_IsRefused()
        {
            // The hotel type is the one whose line needs an expedient; the list and sending task
            // are not used here.
            var (_, _, note) = await NewNoteAsync("Hotel");
            // Discarded on purpose: the line is never saved, so this command would not end within
            // the test.
            _ = note.CmdCreateNewExpenseLine.ExecuteAsync();
            var line = await RunningProgramFixture.ShownAsync<ExpensesLineViewModel>();
            var page = RunningProgramFixture.ShownPage();
            var reason = page.Descendants().OfType<BaseEntryWithErrorControl>().Single(entry => entry.PlaceholderText == StaffResources.Expenses_Concepts);
            _program.OnMainThread(() => (reason.Entry.Text, page.FindByName<DatePickerWithYellowLine>("Date").Date, page.FindByName<BaseEntryWithErrorControl>("Cost").Entry.Text) = ("Hotel en Madrid", DateTime.Today.AddDays(-1), "80"));
            // Tapped through its shown text, the same accept button a user would press.
            await StaffBackendJobTests.TapTextAsync(_program, Resources.AppResources.Dialog_AcceptButton);

            // The empty expedient is reported on its own field and the line page stays shown.
            await Until(() => page.FindByName<BaseEntryWithErrorControl>("Expedient").ErrorText == StaffResources.Expenses_Line_Error_Empty);
            Assert.Same(line, RunningProgramFixture.Shown());
        }

        [Fact]
        public async Task Filters_EveryStatusButtonOfTheExpenseAndHolidayFilters_Toggles_AndResetGoesBack()
        {
            var home = await _program.SignedInAsync<StaffHomeViewModel>(StaffEmail);
            await RunningProgramFixture.TapTileAsync(home, StaffResources.Employee_Portal_Expenses);
            var expenses = await RunningProgramFixture.ShownAsync<ExpensesListViewModel>();
            // Started on the main thread and not awaited, since the command may not end until the
            // filter page closes.
            _program.OnMainThread(() => _ = expenses.CmdOpenFiltersPage.ExecuteAsync());
            var expensesFilter = await RunningProgramFixture.ShownAsync<ExpensesFilterViewModel>();
            // Until takes a non-null sorting list as the sign that the filter page has loaded.
            await Until(() => expensesFilter.SortingDirectionFilterList);
            // The expense filter has ten status buttons; TapEveryStatusAsync checks the count
            // before tapping.
            await TapEveryStatusAsync(10, () => expensesFilter.InputParameter.Status, expensesFilter.CmdResetFilters.ExecuteAsync);
            await expensesFilter.CmdApplyFilter.ExecuteAsync();

            var holidays = await HolidaysFromHerNotificationAsync();
            _program.OnMainThread(() => _ = holidays.CmdOpenFiltersPage.ExecuteAsync());
            var holidaysFilter = await RunningProgramFixture.ShownAsync<HolidaysFilterViewModel>();
            await Until(() => holidaysFilter.SortingDirectionFilterList);
            // The holiday filter has six status buttons.
            await TapEveryStatusAsync(6, () => holidaysFilter.InputParameter.Status, holidaysFilter.CmdResetFilters.ExecuteAsync);
            await holidaysFilter.CmdApplyFilter.ExecuteAsync();
        }

        [Fact]
        public async Task Holidays_FromHerNotificationsLink_ARequestIsMadeAndSeenInDetail_AndSheApprovesHerTeamsRequest()
        {
            var holidays = await HolidaysFromHerNotificationAsync();
            await StaffBackendJobTests.TapTextAsync(_program, StaffResources.Holidays_New_Request_Title);
            var calendar = await RunningProgramFixture.ShownAsync<HolidaysCalendarViewModel>();
            await (await Until(() => calendar.LoadCalendarDaysTask)).Task;
            // Days across the new year the calendar shows last (its festive days counted out): from
            // 29 December, or her first available day, to a week after (in January, whose calendar
            // ends in December, a week from her first available day).
            var newYear = new DateTime((await Until(() => calendar.CalendarsList?.LastOrDefault())).EndDate.Year, 1, 1);
            var first = new[] { newYear.AddDays(-3), calendar.FirstDayAvailable }.Max();
            // The last day is at least a week after the first. Example: if her first available day
            // is 10 Jan 2025, first is 10 Jan and last is the later of 8 Jan and 17 Jan, so 17
            // Jan.
            var last = new[] { newYear.AddDays(7), first.AddDays(7) }.Max();
            // She taps the first and the last day on their months' calendars, which counts the
            // business days between, and the request button, which shows them.
            var months = RunningProgramFixture.ShownPage().FindByName<ListView>("HolidaysCalendarListView");
            // The month rows exist only once the list is bound to the calendars list; Until
            // returns the list view then, and null before.
            await Until(() => months.ItemsSource == calendar.CalendarsList ? months : null);
            _program.OnMainThread(() =>
            {
                foreach (var day in new[] { first, last })
                {
                    // The month holding the day is found by its start and end dates, its index
                    // gives the templated cell, and inside that cell the day button with the same
                    // date is clicked.
                    var month = ((ViewCell)months.TemplatedItems[calendar.CalendarsList.IndexOf(calendar.CalendarsList.First(item => item.StartDate <= day && day <= item.EndDate))]).View;
                    ((IButtonController)month.Descendants().OfType<Staff.Forms.Controls.Calendar.StaffCalendarButton>().Single(button => button.Date == day)).SendClicked();
                }
            });
            // The request button is found by its text, the label followed by a space; the days it
            // counted follow in the same text.
            var button = RunningProgramFixture.ShownPage().Descendants().OfType<Button>().Single(view => view.Text?.StartsWith(StaffResources.Holidays_Calendar_Request_Button_Label + " ") == true);
            var asked = button.Text;
            _program.OnMainThread(((IButtonController)button).SendClicked);
            TapSend(await ShownPopupAsync<HolidaysRequestDialog>());
            await (await RunningProgramFixture.ShownAsync<HolidaysConfirmationViewModel>()).CmdGoToMainHolidays.ExecuteAsync();

            // The days the button showed are those the back end counted and stored.
            holidays = await RunningProgramFixture.ShownAsync<HolidaysListViewModel>();
            var request = await Until(() => holidays.Holidays.FirstOrDefault(item => item.Holiday.InitialDate.Date == first));
            // The first number in the button's text must equal the business days the back end
            // stored for the request whose first day is the one she tapped.
            Assert.Equal(request.Holiday.BussinesDays.ToString(), Regex.Match(asked, @"\d+").Value);
            await holidays.CmdItemSelected.ExecuteAsync(request);
            var detail = await RunningProgramFixture.ShownAsync<HolidaysDetailViewModel>();
            // The load task is typed more loosely on this view model, so it is cast to
            // MvxNotifyTask; a null result keeps Until waiting.
            await (await Until(() => detail.LoadHolidayByIdTask as MvxNotifyTask)).Task;
            Assert.Equal((request.Holiday.Number, last), (detail.HolidaysListItem.Holiday.Number, detail.HolidaysListItem.Holiday.EndDate.Date));
            Assert.IsType<Staff.Forms.Pages.Holidays.HolidaysDetailPage>(RunningProgramFixture.ShownPage());
            // Closes the detail through the navigation service so the holidays list, with its My
            // Tasks button, is on top again.
            await MvvmCross.Mvx.IoCProvider.Resolve<MvvmCross.Navigation.IMvxNavigationService>().Close(detail);

            await StaffBackendJobTests.TapTextAsync(_program, StaffResources.Employee_My_Tasks);
            var tasks = await RunningProgramFixture.ShownAsync<HolidaysMyTasksListViewModel>();
            await (await Until(() => tasks.LoadMyHolidaysTasks)).Task;
            await tasks.CmdItemSelected.ExecuteAsync(tasks.HolidaysTasks.First(task => task.Holiday.Number == "VAC-0031"));
            var task = await RunningProgramFixture.ShownAsync<HolidaysDetailTaskViewModel>();
            await (await Until(() => task.LoadHolidayByIdTask)).Task;
            // Only a request that needs the manager's action can be approved from this page.
            Assert.True(task.IsNeedManagerAction);
            await _program.Tap(() => task.CmdApproveHolidayCommand.ExecuteAsync());
            // The approve command opens the request dialog; its right-hand button sends the
            // approval.
            TapSend(await ShownPopupAsync<HolidaysRequestDialog>());
            await (await RunningProgramFixture.ShownAsync<HolidaysConfirmationViewModel>()).CmdGoToMainHolidays.ExecuteAsync();

            // She denies a colleague's cancellation; its confirmation also takes her back to her tasks.
            Assert.Same(tasks, await RunningProgramFixture.ShownAsync<HolidaysMyTasksListViewModel>());
            await tasks.CmdItemSelected.ExecuteAsync(await Until(() => tasks.HolidaysTasks.FirstOrDefault(item => item.Holiday.Number == "VAC-0027")));
            task = await RunningProgramFixture.ShownAsync<HolidaysDetailTaskViewModel>();
            await (await Until(() => task.LoadHolidayByIdTask)).Task;
            await _program.Tap(() => task.CmdDeniedHolidayCommand.ExecuteAsync());
            TapSend(await ShownPopupAsync<HolidaysRequestDialog>());
            await (await RunningProgramFixture.ShownAsync<HolidaysConfirmationViewModel>()).CmdGoToMainHolidays.ExecuteAsync();
            Assert.Same(tasks, await RunningProgramFixture.ShownAsync<HolidaysMyTasksListViewModel>());
        }

        [Fact]
        public async Task AStaffPushSheOpens_IsReadOnTheBackEnd_AndOpensTheHolidayRequestItsLinkNames()
        {
            var home = await _program.SignedInAsync<StaffHomeViewModel>(StaffEmail);
            // The Firebase service is created and started by hand, as Android would do, so
            // messages can be handed to it directly.
            var firebase = new FirebaseNotificationService();
            firebase.OnCreate();

            // Firebase hands the app the push of her message about her approved request, whose link
            // names it by id and number; she taps it.
            firebase.OnMessageReceived(new RemoteMessage(new Dictionary<string, string>
            {
                ["Title"] = "Vacaciones aprobadas",
                ["Body"] = "Tu solicitud de vacaciones VAC-0012 ha sido aprobada.",
                ["Owner"] = "Staff",
                ["Notification_Id"] = "204",
                ["Notification_type"] = ((int)Entities.Enums.NotificationType.StaffVacationGranted).ToString(),
                ["Deep_Link"] = "gardariapeople://staff/holidays/details/",
                ["Deep_Link_QueryString_Data"] = "?id=3f1b6a2e-0c41-4d8e-9a51-000000003003&number=VAC-0012"
            }, null));
            // Waits for the posted Android notification whose tap intent carries Notification_Id
            // 204; this is the one tapped later.
            var push = await Until(() => NotificationManager.FromContext(Android.App.Application.Context).GetActiveNotifications()
                                                             .FirstOrDefault(posted => posted.Notification.ContentIntent?.Intent?.Extras?.GetString("Notification_Id") == "204"));
            // A newer push, about a team member's expense note, comes before she taps the first.
            firebase.OnMessageReceived(new RemoteMessage(new Dictionary<string, string>
            {
                ["Title"] = "Nota de gastos por aprobar",
                ["Body"] = "La nota de gastos NG-00011 de Pablo Ruiz espera tu aprobación.",
                ["Owner"] = "Staff",
                ["Notification_Id"] = "205",
                ["Notification_type"] = ((int)Entities.Enums.NotificationType.StaffOnboardingFlight).ToString(),
                ["Deep_Link"] = "gardariapeople://staff/expenses/tasks/details/",
                ["Deep_Link_QueryString_Data"] = "?id=3f1b6a2e-0c41-4d8e-9a51-000000001001&number=NG-00011"
            }, null));
            // The second push only needs to be posted; it is found by its title.
            await Until(() => NotificationManager.FromContext(Android.App.Application.Context).GetActiveNotifications().FirstOrDefault(posted => posted.Notification.Title == "Nota de gastos por aprobar"));
            // The older push's intent is sent, so the page shown must be the one its own link
            // names, not the newer push's.
            _program.OnMainThread(push.Notification.ContentIntent.Send);

            var detail = await RunningProgramFixture.ShownAsync<HolidaysDetailViewModel>();
            await (await Until(() => detail.LoadHolidayByIdTask as MvxNotifyTask)).Task;
            Assert.Equal(("VAC-0012", Staff.Entities.Enums.HolidaysStatus.Approved), (detail.HolidaysListItem.Holiday.Number, detail.HolidaysListItem.Holiday.Status));
            // Returns her to her home; the home view model from the start of the test then opens
            // her notifications.
            await _program.SignedInAsync<StaffHomeViewModel>(StaffEmail);
            await home.CmdGoNotifications.ExecuteAsync();
            var notifications = await RunningProgramFixture.ShownAsync<NotificationsViewModel>();
            var message = await Until(() => notifications.NotificationList.FirstOrDefault(item => item.Id == "204"));
            // The app sends the read status in the background; she pulls the list to refresh until it shows.
            for (var pulls = 0; message.Status != Entities.Enums.NotificationStatusEnum.Read && pulls < 40; pulls++)
            {
                await Task.Delay(250);
                await notifications.RefreshNotificationsCommand.ExecuteAsync();
                message = await Until(() => notifications.NotificationList.FirstOrDefault(item => item.Id == "204"));
            }
            Assert.Equal(Entities.Enums.NotificationStatusEnum.Read, message.Status);
        }

        [Fact]
        public async Task AnAppLinkSheTapsInAnotherApp_OpensItsTarget()
        {
            await _program.SignedInAsync<StaffHomeViewModel>(StaffEmail);

            // Android hands the link to the app's activity, whose filter takes its scheme.
            _program.OnMainThread(() => Android.App.Application.Context.StartActivity(
                new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse("gardariapeople://staff/holidays"))));

            // The holidays link must show the holidays list.
            await RunningProgramFixture.ShownAsync<HolidaysListViewModel>();

            // Her booking's link opens its detail, which shows the airports of its route.
            _program.OnMainThread(() => Android.App.Application.Context.StartActivity(new Android.Content.Intent(Android.Content.Intent.ActionView,
                Android.Net.Uri.Parse("gardariapeople://staff/travels/details/?id=7c0e5b44-2f6a-4d1e-9b3c-000000000301&pnr="))));
            await RunningProgramFixture.ShownAsync<BookingDetailViewModel>();
            // The route's airports are looked for by their shown text, with tapped set to false.
            await StaffBackendJobTests.TapTextAsync(_program, "Barcelona (BCN)", tapped: false);
            await StaffBackendJobTests.TapTextAsync(_program, "Madrid (MAD)", tapped: false);
        }

        /// <summary>
        /// Her new expense note, opened from her home's expenses tile, of the type she picks in
        /// its types' list; with the list and the task that ends once the note is sent.
        /// </summary>
        private async Task<(ExpensesListViewModel List, Task Sending, ExpenseEditViewModel Note)> NewNoteAsync(string type)
        {
            var home = await _program.SignedInAsync<StaffHomeViewModel>(StaffEmail);
            await RunningProgramFixture.TapTileAsync(home, StaffResources.Employee_Portal_Expenses);
            var list = await RunningProgramFixture.ShownAsync<ExpensesListViewModel>();
            await list.LoadMyExpensesTask.Task;
            // Not awaited: the create command ends only once the note is sent, so the caller
            // awaits it after sending.
            var sending = list.CreateNewExpenseCommand.ExecuteAsync();
            var note = await RunningProgramFixture.ShownAsync<ExpenseEditViewModel>();
            await (await Until(() => note.LoadMyExpensesLinesTask)).Task;
            // The type command ends only after the selection page closes with OK, which the next
            // steps do.
            var typing = note.CmdDoSelectExpenseType.ExecuteAsync();
            var types = await RunningProgramFixture.ShownAsync<SelectionViewModel>();
            // The type is picked by its caption and then confirmed with OK; tapping alone does not
            // close the selection.
            types.ItemTappedCommand.Execute(types.ItemList.First(item => item.Caption == type));
            await types.OkCommand.ExecuteAsync();
            await typing;
            return (list, sending, note);
        }

        /// <summary>
        /// The holidays list, opened from the link of her notification about a pending request.
        /// </summary>
        private async Task<HolidaysListViewModel> HolidaysFromHerNotificationAsync()
        {
            var home = await _program.SignedInAsync<StaffHomeViewModel>(StaffEmail);
            await home.CmdGoNotifications.ExecuteAsync();
            var notifications = await RunningProgramFixture.ShownAsync<NotificationsViewModel>();
            // Takes the first notification that has a deep link; the holidays list must be where
            // it leads.
            var linked = await Until(() => notifications.NotificationList.FirstOrDefault(item => item.DeepLink != null));
            // Discarded, as the command may not end while the linked page is shown.
            _ = notifications.GoToDetailPageCommand.ExecuteAsync(linked);
            var holidays = await RunningProgramFixture.ShownAsync<HolidaysListViewModel>();
            // Both the requests and the user info must be loaded before callers read the list or
            // open its filters.
            await (await Until(() => holidays.LoadMyHolidaysTask)).Task;
            await (await Until(() => holidays.LoadMyHolidayUserInfoTask)).Task;
            return holidays;
        }

        /// <summary>
        /// Taps each of the <paramref name="count"/> status buttons of the filter page shown (each
        /// adds its status to the filter), then resets it to its few default statuses.
        /// </summary>
        private async Task TapEveryStatusAsync(int count, Func<List<int>> statuses, Func<object, Task> reset)
        {
            // Status buttons are the tap gestures whose string parameter is not a DatesFilter
            // name, which leaves out the date buttons sharing the page.
            var buttons = RunningProgramFixture.ShownPage().Descendants().OfType<View>().SelectMany(view => view.GestureRecognizers.OfType<TapGestureRecognizer>())
                                     .Where(tap => tap.CommandParameter is string name && !Enum.IsDefined(typeof(Staff.Entities.Enums.DatesFilter), name)).ToList();
            Assert.Equal(count, buttons.Count);
            foreach (var button in buttons)
            {
                // The status name is the assertion message, so a failing button is named.
                Assert.True(button.Command.CanExecute(button.CommandParameter), (string)button.CommandParameter);
                var before = statuses().Count;
                _program.OnMainThread(() => button.Command.Execute(button.CommandParameter));
                // Each tap must change how many statuses the filter holds; a button that changes
                // nothing fails here.
                Assert.NotEqual(before, statuses().Count);
            }

            // Reset is called with a null parameter, as the command accepts any object.
            await reset(null);
            // After reset the filter holds fewer statuses than there are buttons, i.e. it does not
            // stay with all of them.
            Assert.True(statuses().Count < buttons.Count);
        }

        /// <summary>
        /// The popup on top once it is a <typeparamref name="TPopup"/> (a popup is pushed on the main
        /// thread after the command that opens it returns).
        /// </summary>
        private static Task<TPopup> ShownPopupAsync<TPopup>() where TPopup : class =>
            Until(() => PopupNavigation.Instance.PopupStack.LastOrDefault() as TPopup);

        /// <summary>
        /// Taps the dialog's right-hand (send, approve) button.
        /// </summary>
        private void TapSend(HolidaysRequestDialog dialog) => _program.OnMainThread(() => dialog.ButtonRightCommand.Execute(null));

        private static string RepositoryRoot()
        {
            var folder = AppContext.BaseDirectory;
            // Walks up from the test binaries' folder until one holds the solution file. If none
            // does, GetDirectoryName returns null at the root and Path.Combine then throws.
            while (!File.Exists(Path.Combine(folder, "GardariaEmployee.sln")))
            {
                folder = Path.GetDirectoryName(folder);
            }

            return folder;
        }

        /// <summary>
        /// Polls every 50 ms for up to 30 000 ms, about 600 tries, and returns the first value that
        /// is not the type's default. So a bool waits for true, a reference for non-null, and an
        /// int treats zero as not there yet.
        /// </summary>
        private static async Task<T> Until<T>(Func<T> value)
        {
            for (var waited = 0; waited < 30000; waited += 50)
            {
                var current = value();
                if (!EqualityComparer<T>.Default.Equals(current, default(T)))
                {
                    return current;
                }

                await Task.Delay(50);
            }

            // The message names only the awaited type, e.g. HolidaysListViewModel, so failures of
            // the same type read alike.
            throw new Xunit.Sdk.XunitException(typeof(T).Name + " was not there within 30 s.");
        }
    }

    /// <summary>
    /// Rules the staff jobs rest on: the deep-link routes the view models carry, and the e-mail
    /// check of the passengers step.
    /// </summary>
    public class StaffLinksAndRulesTests
    {
        [Theory]
        [InlineData("gardariapeople://Staff/Holidays", typeof(HolidaysListViewModel), null)]
        [InlineData("gardariapeople://crew/travels", typeof(MainTravelsViewModel), null)]
        [InlineData("gardariapeople://Staff/Expenses", typeof(ExpensesListViewModel), null)]
        [InlineData("gardariapeople://staff/home", typeof(StaffHomeViewModel), null)]
        [InlineData("gardariapeople://notify/flightreport/details/?id=FR-42", typeof(FlightReportDetailViewModel), "FR-42")]
        [InlineData("gardariapeople://staff/holidays/tasks/details/?id=H-31&number=VAC-0031", typeof(HolidaysDetailTaskViewModel), "H-31")]
        [InlineData("gardariapeople://staff/expenses/tasks/details/?id=E-11&number=NG-00011", typeof(ExpensesMyTasksLineViewModel), "E-11")]
        [InlineData("gardariapeople://staff/travels/details/?id=B-42&pnr=", typeof(BookingDetailViewModel), "B-42")]
        [InlineData("gardariapeople://notify/rea/details/?id=1234", typeof(FlightActivityViewModel), "1234")]
        public void DeepLinks_TheLinksTheCodeBuilds_MatchOneRouteOfTheViewModelAssemblies(string link, Type target, string id)
        {
            // The routes are the MvxNavigation attributes of the three assemblies holding these
            // view models, matched against the link ignoring case, so Staff and staff route alike.
            var routes = new[] { typeof(SelectionViewModel), typeof(FlightReportDetailViewModel), typeof(StaffHomeViewModel) }
                .SelectMany(type => type.Assembly.GetCustomAttributes<MvxNavigationAttribute>())
                .Where(route => Regex.IsMatch(link, route.UriRegex, RegexOptions.IgnoreCase))
                .ToList();

            // Exactly one route may match; overlapping patterns would make Single fail.
            var route = Assert.Single(routes);
            Assert.Equal(target, route.ViewModelOrFacade);
            // The route's named group id must capture the id; e.g. ?id=H-31&number=VAC-0031 gives
            // H-31. A route without that group yields an empty value, which null ids expect.
            Assert.Equal(id ?? string.Empty, Regex.Match(link, route.UriRegex, RegexOptions.IgnoreCase).Groups["id"].Value);
        }

        [Theory]
        [InlineData("ana.garcia@airline.example", true)]
        [InlineData("pablo.ruiz@col.airline.example", true)]
        [InlineData("ana.garcia@gmail.com", true)]
        [InlineData("ana.garcia@airline.e", false)]
        [InlineData("ana garcia@airline", false)]
        [InlineData("ana.garcia@", false)]
        public void EmailRule_TakesTheCompanyAddresses_ThatTheLoginRuleRequires(string email, bool accepted)
        {
            // The passengers step's rule decides each address as the data says, including
            // addresses from outside the company.
            Assert.Equal(accepted, new EmailRule<string>().Check(email));
            // Any address this rule refuses must also be refused by the login rule; accepted
            // addresses are not checked against it, as the true case ends the assertion.
            Assert.True(accepted || !new GardariaEmailRule().Check(email));
        }
    }
}
