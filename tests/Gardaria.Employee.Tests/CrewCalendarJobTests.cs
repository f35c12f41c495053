/*
 * Drives the whole running Android program the way a user does, on the calendar, the flight and
 * simulator duties, the roster PDF, the medical leave hub and the staff bank guarantee form. All
 * tests share one running program through RunningProgramFixture's collection, so each one closes
 * what it opened, pops its popups, swipes its pager back or resets the tab in a finally block for
 * the next test. Screens are reached by touching native views found by resource id through
 * NativeTouch, and every wait is RunningProgramFixture.Until, which polls until its function gives
 * a non-null value. Expected texts come from the program's AppResources, so the asserts follow its
 * shipped translations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Views;
using Android.Widget;
using Firebase.Messaging;
using Gardaria.Employee.Droid;
using Gardaria.Employee.Droid.Controls.Calendar;
using Gardaria.Employee.Droid.Controls.Containers;
using Gardaria.Employee.Droid.Services;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Controls.Material;
using Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs;
using Gardaria.Employee.Forms.Controls.Reporting.Common;
using Gardaria.Employee.Notify.Forms.Controls.Dialogs;
using Gardaria.Employee.Notify.MVVM.Models.Calendar;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities.Flight;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.CheckInDelay;
using Gardaria.Employee.Notify.MVVM.ViewModels.MedicalManagement;
using Gardaria.Employee.Notify.MVVM.ViewModels.MoreOptions;
using Gardaria.Employee.Notify.MVVM.ViewModels.Procedures;
using Gardaria.Employee.Staff.MVVM.ViewModels.Forms.BankGuarantee;
using MvvmCross;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Navigation;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using AppResources = Gardaria.Employee.Notify.Resources.AppResources;
using Application = Xamarin.Forms.Application;
using Button = Xamarin.Forms.Button;
using EmployeeResources = Gardaria.Employee.Resources.AppResources;
using StaffHomeViewModel = Gardaria.Employee.Staff.MVVM.HomeViewModel;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// The crew member's calendar jobs (a flight duty with its deferred items and its crew, the
    /// roster PDF), his medical leave hub, and the staff member's bank guarantee form, each
    /// reached from the start as the user reaches it, against the back-end stand-in; what the
    /// user answers or is told comes from the texts and settings the program ships.
    /// </summary>
    [Collection(RunningProgramCollection.Name)]
    public class CrewCalendarJobTests
    {
        /// <summary>
        /// One fixture, and so one running program, for every test in the collection; whatever a
        /// test leaves open is still open for the next one.
        /// </summary>
        private readonly RunningProgramFixture _program;

        public CrewCalendarJobTests(RunningProgramFixture program)
        {
            _program = program;
        }

        [Fact]
        public async Task QualificationCard_PulledToRefresh_ShowsTheCardTheServerSendsThen()
        {
            // He taps the More options tab, then its entry of his qualification card.
            var (moreOptions, moreOptionsTab, firstTab) = await _program.MoreOptionsTabAsync();
            // Declared outside the try so the finally closes the card only if it was reached.
            CrewQualificationCardViewModel card = null;
            try
            {
                // Polls until the options list holds the entry whose title is the localized
                // qualification card text.
                var entry = await RunningProgramFixture.Until(() => moreOptions.Options.FirstOrDefault(option => option.Title == AppResources.Qualification_Card));
                // The command navigates, so it runs on the main thread.
                _program.OnMainThread(() => entry.Command.Execute(null));
                card = await RunningProgramFixture.Until(() => moreOptionsTab.Navigation.NavigationStack.Last().BindingContext as CrewQualificationCardViewModel);
                // Waits until loading ends and a card is set; the course list must not be empty.
                var shown = await RunningProgramFixture.Until(() => card.IsBusy ? null : card.QualificationCard);
                Assert.NotEmpty(shown.CourseList);

                // A second on (the server stamps its card to the second), he pulls the list: the
                // card shown is the one the server sends then, not the one kept on the phone.
                while (DateTime.UtcNow < shown.LastUpdateUtc.AddSeconds(1.5))
                    await Task.Delay(100);
                // Single throws unless the page holds exactly one RefreshView.
                var refresh = moreOptionsTab.Navigation.NavigationStack.Last().Descendants().OfType<RefreshView>().Single();
                // SetValueFromRenderer sets IsRefreshing as the native pull gesture would, so the
                // view's refresh binding runs.
                _program.OnMainThread(() => ((IElementController)refresh).SetValueFromRenderer(RefreshView.IsRefreshingProperty, true));
                // Waits until refreshing ends before reading the card.
                var refreshed = await RunningProgramFixture.Until(() => card.IsRefreshing ? null : card.QualificationCard);
                Assert.True(refreshed.LastUpdateUtc > shown.LastUpdateUtc, $"The card refreshed is stamped {refreshed.LastUpdateUtc:O}, as the one shown before ({shown.LastUpdateUtc:O}).");
                Assert.NotEmpty(refreshed.CourseList);
            }
            finally
            {
                if (card != null)
                {
                    await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(card);
                }

                // Returns to the first tab so the next test starts from the home tab.
                _program.OnMainThread(() => ((TabbedPage)Application.Current.MainPage).CurrentPage = firstTab);
            }
        }

        [Fact]
        public async Task FlightDuty_OfAnAircraftWithDeferredItems_OpensWithThemGroupedByFlightDate()
        {
            var flightActivity = await OpenTodaysDutyOfFlight1234Async();
            try
            {
                // The seed defers an item of EC-MXA, the aircraft of today's GD1234.
                var group = Assert.Single(flightActivity.Deferreds);
                // The header is the localized format with today's date as day and two-digit month,
                // for example 5 March gives "5/03".
                Assert.Equal(string.Format(AppResources.Calendar_Deferred_General_Header_Flights_Literal, DateTime.Today.ToString("d/MM")), group.Key);
                Assert.Equal("EC-MXA", Assert.Single(group).AircraftRegistration);

                // Its page's deferreds list shows the date's header, then the aircraft's row.
                var page = ((TabbedPage)Application.Current.MainPage).CurrentPage.Navigation.NavigationStack.Last();
                // The native Android view that the page's NativePage renderer shows.
                var view = (await RunningProgramFixture.Until(() => page.Descendants().OfType<NativePage>().Select(Platform.GetRenderer).FirstOrDefault())).View;
                // Waits for more than one row, meaning the date header and the aircraft's row are
                // both bound.
                var list = await RunningProgramFixture.Until(() => view.FindViewById<ViewGroup>(Resource.Id.deferrFlightsRecyclerView) is ViewGroup rows && rows.ChildCount > 1 ? rows : null);
                Assert.Equal(2, list.ChildCount);
                Assert.Equal(group.Key, list.GetChildAt(0).FindViewById<TextView>(Resource.Id.activity_flight_header_flight).Text);
                Assert.Equal("EC-MXA", list.GetChildAt(1).FindViewById<TextView>(Resource.Id.registration_Value).Text);

                // Its general tab's planning table shows the duty's steps, each marked in the duty's colour.
                var planning = await RunningProgramFixture.Until(() => view.FindViewById<ViewGroup>(Resource.Id.recyclerview_fragment_activity_detail_planning) is ViewGroup rows && rows.ChildCount > 0 ? rows : null);
                // Only rows that hold a time element count as steps; rows without one are dropped.
                var steps = Enumerable.Range(0, planning.ChildCount).Select(i => planning.GetChildAt(i).FindViewById(Resource.Id.frame_time_element)).Where(step => step != null).ToList();
                // One step is expected for each planned entry over all of the duty's days.
                Assert.Equal(flightActivity.Planifications.Sum(day => day.Count), steps.Count);
                // Each step's background must be a GradientDrawable whose colour is the activity's
                // colour string parsed; any other drawable makes the cast throw.
                Assert.All(steps, step => Assert.Equal(Android.Graphics.Color.ParseColor(flightActivity.Activity.Color), ((Android.Graphics.Drawables.GradientDrawable)step.Background).Color));

                // He opens the aircraft's deferreds: the row of each tab captions its expiry date.
                await NativeTouch.TouchAsync(await RunningProgramFixture.Until(() => Descendants(view).OfType<TextView>().FirstOrDefault(header => header.Text == AppResources.Calendar_Activity_Deferreds_Page_Title)));
                await NativeTouch.TouchAsync(list.GetChildAt(1).FindViewById(Resource.Id.seeDeferred_btn));
                var hils = await RunningProgramFixture.ShownAsync<DeferredHilsViewModel>();
                var pager = (await NativeViewAsync(RunningProgramFixture.ShownPage())).FindViewById<ViewGroup>(Resource.Id.deferred_hils_viewPager);
                // The pager's first two pages name their expiry caption with different ids; this
                // waits until both captions exist.
                var captions = await RunningProgramFixture.Until(() => new[] { pager.GetChildAt(0)?.FindViewById<TextView>(Resource.Id.expiryDate_literal), pager.GetChildAt(1)?.FindViewById<TextView>(Resource.Id.expiry_date_literal) } is var shown && shown.All(caption => caption != null) ? shown : null);
                // Closed before the asserts, so the deferreds screen is not left open if an assert
                // fails.
                await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(hils);
                Assert.All(captions, caption => Assert.Equal(AppResources.Calendar_Activity_Flight_Deferred_Cell_Expiry_Date_Literal, caption.Text));
            }
            finally
            {
                await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(flightActivity);
            }
        }

        [Fact]
        public async Task AbsentCrew_TheModeCountsTheMembersPicked_AndReportsTheirAbsenceUnderTheLegItWasSentFrom()
        {
            var flightActivity = await OpenTodaysDutyOfFlight1234Async();
            FlightActivityCrewsViewModel crews = null;
            try
            {
                // On the duty's flights tab he taps the crew button of its second leg's card, 1235
                // from Madrid (the cabin card's until the list knows him as technical crew).
                var duty = await NativeViewAsync(((TabbedPage)Application.Current.MainPage).CurrentPage.Navigation.NavigationStack.Last());
                await NativeTouch.TouchAsync(await RunningProgramFixture.Until(() => Descendants(duty).OfType<TextView>().FirstOrDefault(header => header.Text == AppResources.Calendar_Activity_Flights_Page_Title)));
                // Waits until the list has one card per flight, then takes the card at the index
                // of flight 1235 in Flights and, from it, whichever of the two crew buttons it
                // holds.
                var crewButton = await RunningProgramFixture.Until(() => duty.FindViewById<ViewGroup>(Resource.Id.recyclerview_fragment_activity_flight_flights) is ViewGroup legs && legs.ChildCount == flightActivity.Flights.Count
                    && legs.GetChildAt(flightActivity.Flights.ToList().FindIndex(flight => flight.Entity.FlightNumber == 1235)) is { } card
                        ? card.FindViewById(Resource.Id.crew_action_button) ?? card.FindViewById(Resource.Id.materialButton_crew) : null);
                // Scrolls the flights list until the button is on screen before it is touched.
                await NativeTouch.SwipeToAsync(duty.FindViewById(Resource.Id.recyclerview_fragment_activity_flight_flights), crewButton);
                await NativeTouch.TouchAsync(crewButton);
                crews = await RunningProgramFixture.ShownAsync<FlightActivityCrewsViewModel>();
                // Waits until the crew list has loaded.
                await RunningProgramFixture.Until(() => crews.IsBusy ? null : crews);
                var view = await NativeViewAsync(RunningProgramFixture.ShownPage());
                var accept = view.FindViewById<Android.Widget.Button>(Resource.Id.materialButtonAccept);

                // The absence button turns inform mode on, and the accept button then reads the
                // inform text with no count.
                await NativeTouch.TouchAsync(view.FindViewById(Resource.Id.materialButtonAbscence));
                Assert.True(crews.IsInformModeEnabled);
                Assert.Equal(string.Format(AppResources.Calendar_Activity_Flight_Crew_InformAbsent, string.Empty), accept.Text);

                // Waits until there is one row for each crew member.
                var members = await RunningProgramFixture.Until(() => view.FindViewById<ViewGroup>(Resource.Id.activityFlightCrewsRecyclerView) is ViewGroup rows && rows.ChildCount == crews.Crews.Count ? rows : null);
                var member = members.GetChildAt(members.ChildCount - 1).FindViewById(Resource.Id.cell_elements_container_constraintLayout);
                await NativeTouch.SwipeToAsync(members, member);
                await NativeTouch.TouchAsync(member);
                // One member picked, so the accept text gains the " (1)" count.
                Assert.Equal(string.Format(AppResources.Calendar_Activity_Flight_Crew_InformAbsent, " (1)"), accept.Text);

                // Crew control takes the report, under the leg; the mode closes.
                await NativeTouch.TouchAsync(accept);
                // The success snack shows once the report has been accepted.
                await SnackAsync(AppResources.Calendar_Activity_Flight_Crews_Inform_Absence_Success);
                await RunningProgramFixture.Until(() => crews.IsInformModeEnabled ? null : crews);
                using var client = RunningProgramFixture.BackendClient("luis.martin@airline.example");
                // An empty filter asks for the handover tasks.
                var sent = await client.PostAsync("http://127.0.0.1:5080/Gardaria.GardariaUp.WebAPI/api/v1/crew-control/handover/task/filter", new System.Net.Http.StringContent("{}", System.Text.Encoding.UTF8, "application/json"));
                // Exactly one task's title must end in "LACK OF CREW"; Assert.Single fails on none
                // or several.
                var title = Assert.Single(Newtonsoft.Json.Linq.JArray.Parse(await sent.Content.ReadAsStringAsync()), task => ((string)task["Title"]).EndsWith("LACK OF CREW"))["Title"];
                // The task is titled with the leg the report came from: its flight, route and
                // scheduled departure.
                Assert.StartsWith("VY1235 MAD-BCN STD ", (string)title);
            }
            finally
            {
                if (crews != null)
                {
                    await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(crews);
                }

                await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(flightActivity);
            }
        }

        [Fact]
        public async Task SimulatorDay_TappedOnTheCalendar_OpensWithItsSimulatorInstructorAndTrainees()
        {
            var (calendarTab, calendarView) = await CalendarTabAsync();
            await RunningProgramFixture.Until(() => calendarView.Days);

            // The seed's SIM OPC is in four days: he taps the day in its month's grid (the pager's
            // page of that month, counted in UTC as the grids are), then the session in the
            // day's panel.
            var day = DateTime.Today.AddDays(4);
            // Months from the current UTC month to the session's month, and so the pager page to
            // use: 29 January plus four days is 2 February, giving 0 * 12 + 2 - 1 = 1; 30 December
            // plus four days gives 12 + 1 - 12 = 1.
            var month = (day.Year - DateTime.UtcNow.Year) * 12 + day.Month - DateTime.UtcNow.Month;
            var pager = Descendants(calendarView).OfType<AndroidX.ViewPager.Widget.ViewPager>().First();
            // The pager's child at that index holds that month's grid.
            var grid = Descendants(pager.GetChildAt(month)).OfType<MvxRecyclerView>().First();
            // A black day number marks a day of the grid's own month, since days of other months
            // are greyed, so a number that appears twice is not matched in the wrong month.
            var cell = await RunningProgramFixture.Until(() => Enumerable.Range(0, grid.ChildCount).Select(grid.GetChildAt).FirstOrDefault(shown =>
                shown.FindViewById<TextView>(Resource.Id.day) is { } date && date.Text == day.Day.ToString() && date.TextColors.DefaultColor == Android.Graphics.Color.Black));
            // Next month's grid he first swipes into view.
            for (var swipes = 0; swipes < month; swipes++)
            {
                // A swipe to the left of three quarters of the pager's width moves it to the next
                // month.
                _program.OnMainThread(() => NativeTouch.Swipe(pager, -pager.Width * 3 / 4, 0));
            }

            await NativeTouch.TouchAsync(cell);
            // Waits for the day's panel to show at least one activity, then touches the first.
            var panel = await RunningProgramFixture.Until(() => calendarView.FindViewById<ViewGroup>(Resource.Id.activities_recycler_view) is ViewGroup rows && rows.ChildCount > 0 ? rows : null);
            await NativeTouch.TouchAsync(panel.GetChildAt(0));

            var session = await RunningProgramFixture.Until(() => calendarTab.Navigation.NavigationStack.LastOrDefault()?.BindingContext as SimulatorActivityViewModel);
            try
            {
                // Its general page shows the simulator; its crew page, under their roles, him as
                // the instructor and the session's trainees.
                var view = await NativeViewAsync(calendarTab.Navigation.NavigationStack.Last());
                // Waits until the device field reads the seed's simulator.
                await RunningProgramFixture.Until(() => view.FindViewById<TextView>(Resource.Id.ActualDeviceTextView) is { Text: "A320 FFS 2" } device ? device : null);
                // Five rows: the two role headers and the three people under them.
                var crew = await RunningProgramFixture.Until(() => view.FindViewById<ViewGroup>(Resource.Id.fragment_activity_crew_recyclerview) is ViewGroup rows && rows.ChildCount == 5 ? rows : null);
                // A header row shows its role text and a person row the full name; each row is
                // read by whichever of the two it has.
                Assert.Equal(new[] { "Instructor", "Luis Martín Ruiz", "Trainee", "Sara Molina Díaz", "Elena Vidal Costa" }, Enumerable.Range(0, crew.ChildCount).Select(crew.GetChildAt)
                    .Select(row => (row.FindViewById<TextView>(Resource.Id.group_crew_card_header_role_desc) ?? row.FindViewById<TextView>(Resource.Id.crew_fullname)).Text));

                // Its info button opens the simulator's page in the browser. The page reads his
                // permissions once shown: touched before that, it gives the generic error, and
                // he touches it again.
                Uri Opened() => Xamarin.Essentials.Browser.Opened.LastOrDefault(uri => uri.AbsolutePath.EndsWith("/SimulatorInfo.html"));
                // At most five touches, stopping as soon as the page is opened.
                for (var touches = 1; touches <= 5 && Opened() == null; touches++)
                {
                    await NativeTouch.TouchAsync(view.FindViewById(Resource.Id.InfoSimulatorButton));
                    if (Opened() == null)
                    {
                        // An unopened touch must show the generic error snack, then waits a second
                        // before touching again.
                        await SnackAsync(AppResources.SnackBar_Generic_Error);
                        await Task.Delay(1000);
                    }
                }

                var opened = await RunningProgramFixture.Until(Opened);
                using var client = new System.Net.Http.HttpClient();
                // The opened page must be served successfully.
                Assert.True((await client.GetAsync(opened)).IsSuccessStatusCode);
            }
            finally
            {
                await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(session);
                // Swipes right as many times as it swiped left, so the calendar is back on this
                // month.
                for (var swipes = 0; swipes < month; swipes++)
                {
                    _program.OnMainThread(() => NativeTouch.Swipe(pager, pager.Width * 3 / 4, 0));
                }
            }
        }

        [Fact]
        public async Task RosterPdf_ARangeLongerThanAllowed_IsAnsweredWithItsMessage_AndThePickerStays()
        {
            var calendar = (CalendarViewModel)(await _program.CrewTabsAsync()).CalendarViewModel;
            await RunningProgramFixture.Until(() => calendar.Days);
            try
            {
                await TouchCalendarMenuAsync(calendar, AppResources.Calendar_PDF_Export);
                // The date range picker is the last such dialog on the popup stack.
                var picker = await RunningProgramFixture.Until(() => PopupNavigation.Instance.PopupStack.OfType<DateRangeSelectorDialog>().LastOrDefault());

                // Two months from the first day of this one, then confirmed.
                _program.OnMainThread(() =>
                {
                    // The first date picker is taken as the start and the last as the end; the end
                    // is set two months after the start, and Date.Value throws if the start is
                    // empty.
                    var dates = picker.Descendants().OfType<MaterialDatePicker>().ToList();
                    dates.Last().Date = dates.First().Date.Value.AddMonths(2);
                    // Confirms through the right button's command, as its tap would.
                    picker.ButtonRightCommand.Execute(null);
                });

                // The rejection is the range message formatted with 1 and 31, and the picker must
                // still be on the popup stack afterwards.
                await SnackAsync(string.Format(AppResources.Error_DatesBetweenRange, 1, 31));
                Assert.Contains(picker, PopupNavigation.Instance.PopupStack);
            }
            finally
            {
                // Pops every popup, the picker included, so none is left over the calendar.
                while (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAsync();
                }
            }
        }

        [Fact]
        public async Task CalendarMenu_CheckInExportAndCheckInDelay_EachTouchedOpensItsScreen()
        {
            var calendar = (CalendarViewModel)(await _program.CrewTabsAsync()).CalendarViewModel;
            await RunningProgramFixture.Until(() => calendar.Days);

            // Check-in and the export to the device's calendar ask first; the check-in delay opens its page.
            await TouchCalendarMenuAsync(calendar, AppResources.Signing);
            // Waits for the check-in question dialog by its title and then pops it without
            // answering.
            await RunningProgramFixture.Until(() => PopupNavigation.Instance.PopupStack.OfType<TitleQuestionDialog>().LastOrDefault(shown => shown.Title == AppResources.Signature_PopUp_Title));
            await PopupNavigation.Instance.PopAsync();
            await TouchCalendarMenuAsync(calendar, AppResources.Calendar_Export);
            await RunningProgramFixture.Until(() => PopupNavigation.Instance.PopupStack.OfType<TitleQuestionDialog>().LastOrDefault(shown => shown.Title == AppResources.Scheduler_Share_Popup_Title));
            await PopupNavigation.Instance.PopAsync();
            await TouchCalendarMenuAsync(calendar, AppResources.Calendar_CheckIn_Delay);
            // The calendar tab is the one whose root page is bound to the calendar view model.
            var calendarTab = ((TabbedPage)Application.Current.MainPage).Children.First(tab => tab.Navigation.NavigationStack.FirstOrDefault()?.BindingContext == calendar);
            // The check-in delay opens a page rather than a dialog, so it is closed through
            // navigation once shown.
            await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(await RunningProgramFixture.Until(() => calendarTab.Navigation.NavigationStack.LastOrDefault()?.BindingContext as CheckInDelayViewModel));
        }

        [Fact]
        public async Task DayMemo_TodaysCellAndItsMemoLinkTouched_ShowTheMemo()
        {
            var (_, calendarView) = await CalendarTabAsync();
            await RunningProgramFixture.Until(() => calendarView.Days);

            // The seed gives him a memo today: he touches today in this month's grid, then the day's memo link.
            var grid = Descendants(Descendants(calendarView).OfType<AndroidX.ViewPager.Widget.ViewPager>().First().GetChildAt(0)).OfType<MvxRecyclerView>().First();
            var today = await RunningProgramFixture.Until(() => Enumerable.Range(0, grid.ChildCount).Select(grid.GetChildAt).FirstOrDefault(shown =>
                shown.FindViewById<TextView>(Resource.Id.day) is { } date && date.Text == DateTime.Today.Day.ToString() && date.TextColors.DefaultColor == Android.Graphics.Color.Black));
            await NativeTouch.TouchAsync(today);
            // Waits until the memo link is visible, that is until the day's data includes a memo.
            var link = await RunningProgramFixture.Until(() => calendarView.FindViewById(Resource.Id.memo_link_layout) is { Visibility: ViewStates.Visible } shown ? shown : null);
            await NativeTouch.TouchAsync(link);

            var memo = await RunningProgramFixture.ShownAsync<CalendarDayMemoViewModel>();
            // Closed before the assert, so the memo screen is not left open if it fails.
            await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(memo);
            Assert.Contains("New NOTAM for MAD runway 14R", memo.Memos);
        }

        [Fact]
        public async Task DayPanel_ADayOfSeveralActivitiesTouchedAfterADayOfOne_ShowsAllItsRows()
        {
            var (_, calendarView) = await CalendarTabAsync();
            var days = await RunningProgramFixture.Until(() => calendarView.Days);

            // In this month's grid he touches a day with one activity, then today, with the seed's
            // three duties of his and their flights.
            var grid = Descendants(Descendants(calendarView).OfType<AndroidX.ViewPager.Widget.ViewPager>().First().GetChildAt(0)).OfType<MvxRecyclerView>().First();
            var panel = calendarView.FindViewById<ViewGroup>(Resource.Id.activities_recycler_view);
            var today = days.Single(day => day.Day.Date == DateTime.Today);
            // The test needs today to hold more than one activity.
            Assert.True(today.Activities.Count > 1);
            // First, some day of this UTC month with exactly one activity, then today; First
            // throws if no day has exactly one.
            foreach (var day in new[] { days.First(one => one.Day.Month == DateTime.UtcNow.Month && one.Activities?.Count == 1), today })
            {
                var cell = await RunningProgramFixture.Until(() => Enumerable.Range(0, grid.ChildCount).Select(grid.GetChildAt).FirstOrDefault(shown =>
                    shown.FindViewById<TextView>(Resource.Id.day) is { } date && date.Text == day.Day.Day.ToString() && date.TextColors.DefaultColor == Android.Graphics.Color.Black));
                await NativeTouch.TouchAsync(cell);
                // The panel shows a row for each activity plus one for each of its flights: three
                // duties with 2, 1 and 0 flights give 3 + 3 = 6 rows.
                var count = day.Activities.Sum(activity => 1 + (activity.Flights?.Count() ?? 0));
                // The last row must also have a height, so a panel still laid out for the earlier
                // day is not accepted.
                await RunningProgramFixture.Until(() => panel.ChildCount == count && panel.GetChildAt(count - 1).Height > 0 ? panel : null);
            }

            // Each of today's rows shows whole within the panel and all that holds it.
            _program.OnMainThread(() => Assert.All(Enumerable.Range(0, panel.ChildCount).Select(panel.GetChildAt), row =>
            {
                // Only the vertical position on screen is used.
                var (_, top) = NativeTouch.PlaceOnScreen(row);
                for (var shown = (Android.Views.View)row.Parent; shown != null; shown = shown.Parent as Android.Views.View)
                {
                    var (_, shownTop) = NativeTouch.PlaceOnScreen(shown);
                    // The row's top must lie between the ancestor's top and its bottom minus the
                    // row's height: an ancestor at 400 and 600 high with a 100-high row allows 400
                    // to 900.
                    Assert.InRange(top, shownTop, shownTop + shown.Height - row.Height);
                }
            }));
        }

        [Fact]
        public async Task MonthHours_SwipedToNextMonth_AreThatMonthsScheduledHours()
        {
            var calendar = (CalendarViewModel)(await _program.CrewTabsAsync()).CalendarViewModel;
            var days = await RunningProgramFixture.Until(() => calendar.Days);
            // The tab's root page is the calendar page.
            var page = ((TabbedPage)Application.Current.MainPage).Children.First(tab => tab.Navigation.NavigationStack.FirstOrDefault()?.BindingContext == calendar).Navigation.NavigationStack[0];
            var view = (await RunningProgramFixture.Until(() => page.Descendants().OfType<NativePage>().Select(Platform.GetRenderer).FirstOrDefault())).View;
            var months = view.FindViewById<ViewGroup>(Resource.Id.CalendarControl);
            // Single throws unless the calendar control has exactly one ViewPager among its direct
            // children.
            var pager = Enumerable.Range(0, months.ChildCount).Select(months.GetChildAt).OfType<AndroidX.ViewPager.Widget.ViewPager>().Single();

            // Next month's block hours are those of its flight duties (none, unless this month ends
            // within the seed's two days of flights ahead).
            var next = DateTime.UtcNow.AddMonths(1);
            // Block minutes of all flight duties on next month's days; days without activities and
            // duties without a block time add nothing.
            var block = TimeSpan.FromMinutes(days.Where(day => day.Day.Year == next.Year && day.Day.Month == next.Month).SelectMany(day => day.Activities ?? new List<CalendarActivity>())
                .Select(activity => activity.Activity).OfType<WelsaLin.Domain.Calendar.ValueObject.Activities.FlightActivity>().Sum(duty => duty.BlockTime?.TotalMinutes ?? 0));
            // He swipes the month's grid to the left.
            _program.OnMainThread(() => NativeTouch.Swipe(pager, -pager.Width * 3 / 4, 0));
            try
            {
                // Formatted as hours and minutes, each at least two digits: 605 minutes gives
                // "10:05"; the int cast drops the fraction of TotalHours.
                Assert.Equal($"{(int)block.TotalHours:00}:{block.Minutes:00}", view.FindViewById<TextView>(Resource.Id.ScheduledHoursValue).Text);
            }
            finally
            {
                // Swipes back so the calendar is left on this month.
                _program.OnMainThread(() => NativeTouch.Swipe(pager, pager.Width * 3 / 4, 0));
            }
        }

        [Fact]
        public async Task MonthPager_SwipedToTheNextMonthAndBack_ShowsItsDaysThenThisMonths()
        {
            var (_, calendarView) = await CalendarTabAsync();
            var pager = Descendants(calendarView).OfType<AndroidX.ViewPager.Widget.ViewPager>().First();
            // The calendar opens on this month (counted in UTC, as the grids are).
            await RunningProgramFixture.Until(() => ShownMonthGrid(pager).SequenceEqual(MonthGrid(DateTime.UtcNow)) ? pager : null);

            // He swipes this month's grid three quarters of its width to the left, then back.
            string[] shown = null;
            _program.OnMainThread(() => NativeTouch.Swipe(pager, -pager.Width * 3 / 4, 0));
            // The grid is read on the main thread, after the swipe has run there.
            _program.OnMainThread(() => shown = ShownMonthGrid(pager));
            Assert.Equal(MonthGrid(DateTime.UtcNow.AddMonths(1)), shown);
            _program.OnMainThread(() => NativeTouch.Swipe(pager, pager.Width * 3 / 4, 0));
            _program.OnMainThread(() => shown = ShownMonthGrid(pager));
            Assert.Equal(MonthGrid(DateTime.UtcNow), shown);
        }

        [Fact]
        public async Task MedicalLeaveHub_OpensOnTheSectionsOfMyCountry_WithNoLeaveOpen()
        {
            var procedures = (ProceduresViewModel)(await _program.CrewTabsAsync()).ProceduresViewModel;
            var tabbedPage = (TabbedPage)Application.Current.MainPage;
            var firstTab = tabbedPage.CurrentPage;
            var proceduresTab = tabbedPage.Children.First(tab => tab.Navigation.NavigationStack.FirstOrDefault()?.BindingContext == procedures);
            // Switches to the procedures tab on the main thread; the finally switches back.
            _program.OnMainThread(() => tabbedPage.CurrentPage = proceduresTab);
            MedicalManagementViewModel hub = null;
            try
            {
                // Opens the procedure that the fixture matches by "Medic".
                await _program.OpenProcedureAsync(procedures, "Medic");
                hub = await RunningProgramFixture.Until(() => proceduresTab.Navigation.NavigationStack.LastOrDefault()?.BindingContext as MedicalManagementViewModel);
                // Waits until the hub's configuration has loaded, since the sections shown depend
                // on it.
                await RunningProgramFixture.Until(() => hub.Configuration);

                // The hub is the fragment's view: the seed's Spanish rules report work accidents.
                var page = proceduresTab.Navigation.NavigationStack.Last();
                var view = (await RunningProgramFixture.Until(() => page.Descendants().OfType<NativePage>().Select(Platform.GetRenderer).FirstOrDefault())).View;
                var report = view.FindViewById<TitleRightImageExpandStateSectionContainer>(Resource.Id.medical_leave_section_container);
                await RunningProgramFixture.Until(() => report.Visibility == ViewStates.Visible ? report : null);
                Assert.Equal(AppResources.MedicalManagement_MedicalLeave_Title, report.Title);
                // The active leave section is gone because no leave is open.
                Assert.Equal(ViewStates.Gone, view.FindViewById(Resource.Id.active_section_container).Visibility);
                // The work accident section is shown under the seed's rules.
                Assert.Equal(ViewStates.Visible, view.FindViewById(Resource.Id.work_accident_section_container).Visibility);
                Assert.Equal(AppResources.MedicalManagement_NotifyMedicalLeave, view.FindViewById<Android.Widget.Button>(Resource.Id.medical_leave_button).Text);
            }
            finally
            {
                if (hub != null)
                {
                    await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(hub);
                }

                // Returns to the tab that was current before the test.
                _program.OnMainThread(() => tabbedPage.CurrentPage = firstTab);
            }
        }

        [Fact]
        public async Task BankGuarantee_APushLinkOpensTheForm_AndAnAmountAboveMyMaximumGetsItsMessage()
        {
            // Signs in as a staff user, whose home is the staff home view model.
            await _program.SignedInAsync<StaffHomeViewModel>("ana.garcia@airline.example");

            // Firebase hands the app a push linking the form (the home shows no tile for it); she taps it.
            var firebase = new FirebaseNotificationService();
            // OnCreate runs before the message is handed over, as the platform would do for the
            // service.
            firebase.OnCreate();
            // The payload carries the notification id, an owner, a type taken from the
            // NotificationType enum and a deep link to the staff forms.
            firebase.OnMessageReceived(new RemoteMessage(new Dictionary<string, string>
            {
                ["Title"] = "Aval bancario",
                ["Body"] = "Ya puedes solicitar tu aval.",
                ["Owner"] = "Staff",
                ["Notification_Id"] = "301",
                ["Notification_type"] = ((int)Entities.Enums.NotificationType.StaffOnboardingFlight).ToString(),
                ["Deep_Link"] = "gardariapeople://staff/forms"
            }, null));
            // Waits until the posted notification whose content intent carries id 301 appears
            // among the active notifications.
            var push = await RunningProgramFixture.Until(() => Android.App.NotificationManager.FromContext(Android.App.Application.Context).GetActiveNotifications()
                .FirstOrDefault(posted => posted.Notification.ContentIntent?.Intent?.Extras?.GetString("Notification_Id") == "301"));
            // Sending its content intent on the main thread stands for her tap on the
            // notification.
            _program.OnMainThread(push.Notification.ContentIntent.Send);

            var form = await RunningProgramFixture.ShownAsync<BankGuaranteeFormViewModel>();
            try
            {
                // Waits until the load task exists, then awaits it so the form model is set.
                await (await RunningProgramFixture.Until(() => form.LoadBankGuaranteeFormTask)).Task;
                // The form holds the amount and the time limit fields, in that order.
                Assert.Equal(new[] { "amount", "time_limit" }, form.FormModel.Value.Fields.Select(field => field.Value.NameCode));

                // The form as built on the page: she types more than her maximum and requests it.
                var page = RunningProgramFixture.ShownPage();
                // The first entry with an error control on the page is the amount field.
                var amount = await RunningProgramFixture.Until(() => page.Descendants().OfType<BaseEntryWithErrorControl>().FirstOrDefault());
                _program.OnMainThread(() =>
                {
                    // 1000 above her maximum, so the maximum rule must reject it.
                    amount.Text = (form.BankGuaranteMaxAmount.GuaranteeMaxAmount + 1000).ToString();
                    ((IButtonController)page.Descendants().OfType<Button>().Single(button => button.IsVisible)).SendClicked();
                });

                // The amount's only error is the maximum rule formatted with her maximum.
                Assert.Equal(new[] { string.Format(EmployeeResources.Form_Max_Value_Field_Rule, form.BankGuaranteMaxAmount.GuaranteeMaxAmount) }, amount.Errors);
                await SnackAsync(EmployeeResources.Form_General_Invalid_Error);
            }
            finally
            {
                await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(form);
            }
        }

        /// <summary>
        /// The duty of today's GD1234 tapped in the calendar tab, and the screen it opens there
        /// once that has loaded the user.
        /// </summary>
        private async Task<FlightActivityViewModel> OpenTodaysDutyOfFlight1234Async()
        {
            var calendar = (CalendarViewModel)(await _program.CrewTabsAsync()).CalendarViewModel;
            // Polls until the days are loaded and takes the first activity, in day order, with a
            // flight numbered 1234.
            var duty = await RunningProgramFixture.Until(() => calendar.Days?.SelectMany(day => day.Activities ?? Enumerable.Empty<CalendarActivity>())
                .FirstOrDefault(activity => activity.Flights?.Any(flight => flight.FlightNumber == 1234) == true));
            var calendarTab = ((TabbedPage)Application.Current.MainPage).Children.First(tab => tab.Navigation.NavigationStack.FirstOrDefault()?.BindingContext == calendar);

            // Selecting the activity on the main thread opens its duty screen in the calendar tab.
            _program.OnMainThread(() => calendar.SelectedActivityCommand.Execute(duty));
            // The screen is returned only once its User is set, so the test never reads a screen
            // still loading.
            return await RunningProgramFixture.Until(() => calendarTab.Navigation.NavigationStack.LastOrDefault()?.BindingContext is FlightActivityViewModel { User: not null } shown ? shown : null);
        }

        /// <summary>
        /// Touches the calendar's floating menu button, then the menu's entry that reads
        /// <paramref name="entry"/>, where each shows over the calendar.
        /// </summary>
        internal static async Task TouchCalendarMenuAsync(CalendarViewModel calendar, string entry)
        {
            var calendarTab = ((TabbedPage)Application.Current.MainPage).Children.First(tab => tab.Navigation.NavigationStack.FirstOrDefault()?.BindingContext == calendar);
            // The floating menu on the calendar tab's root page.
            var menu = (await NativeViewAsync(calendarTab.Navigation.NavigationStack[0])).FindViewById<ViewGroup>(Resource.Id.FloatingMenuControl);
            // The menu's last child is the button that opens it.
            await NativeTouch.TouchAsync(menu.GetChildAt(menu.ChildCount - 1));
            // A height above zero means the entry is laid out, so a collapsed menu's entries are
            // not touched.
            var text = await RunningProgramFixture.Until(() => Descendants(menu).OfType<TextView>().FirstOrDefault(shown => shown.Text == entry && shown.Height > 0));
            // The text's parent is the touchable entry.
            await NativeTouch.TouchAsync((Android.Views.View)text.Parent);
        }

        /// <summary>
        /// The crew's calendar tab, from a clean home, and the native calendar view its page shows.
        /// </summary>
        private async Task<(Page Tab, CalendarView View)> CalendarTabAsync()
        {
            var calendar = (CalendarViewModel)(await _program.CrewTabsAsync()).CalendarViewModel;
            var calendarTab = ((TabbedPage)Application.Current.MainPage).Children.First(tab => tab.Navigation.NavigationStack.FirstOrDefault()?.BindingContext == calendar);
            // The calendar control on the tab's root page, found by its resource id.
            return (calendarTab, (await NativeViewAsync(calendarTab.Navigation.NavigationStack[0])).FindViewById<CalendarView>(Resource.Id.CalendarControl));
        }

        private static async Task<Android.Views.View> NativeViewAsync(Page page)
        {
            // Polls until the page's NativePage has a renderer, then gives the Android view it
            // holds.
            return (await RunningProgramFixture.Until(() => page.Descendants().OfType<NativePage>().Select(Platform.GetRenderer).FirstOrDefault())).View;
        }

        private static IEnumerable<Android.Views.View> Descendants(Android.Views.View view)
        {
            // The view itself first, then each child's descendants depth first, in child order.
            return new[] { view }.Concat(view is ViewGroup group ? Enumerable.Range(0, group.ChildCount).SelectMany(i => Descendants(group.GetChildAt(i))) : Enumerable.Empty<Android.Views.View>());
        }

        /// <summary>
        /// The day cells of the month grid the pager shows on screen, in order: each day's number,
        /// in brackets where it is greyed as another month's.
        /// </summary>
        private static string[] ShownMonthGrid(ViewGroup pager)
        {
            // The page whose on-screen X matches the pager's is the one in view; with none, the
            // result is empty.
            var page = Enumerable.Range(0, pager.ChildCount).Select(pager.GetChildAt).FirstOrDefault(shown => NativeTouch.PlaceOnScreen(shown).X == NativeTouch.PlaceOnScreen(pager).X);
            // A black day number is kept as it is and any other colour is put in brackets.
            return (page == null ? Enumerable.Empty<Android.Views.View>() : Descendants(page)).OfType<TextView>().Where(date => date.Id == Resource.Id.day)
                .Select(date => date.TextColors.DefaultColor == Android.Graphics.Color.Black ? date.Text : $"({date.Text})").ToArray();
        }

        /// <summary>
        /// A month's grid as the calendar shows it: six weeks from the Monday of the month's first
        /// day, the days of other months in brackets.
        /// </summary>
        private static string[] MonthGrid(DateTime month)
        {
            var first = new DateTime(month.Year, month.Month, 1);
            // ((int)DayOfWeek + 6) % 7 counts the days since Monday, where Sunday 0 gives 6; a
            // month starting on a Wednesday starts the grid two days back, and the 42 cells make
            // six weeks.
            return Enumerable.Range(-(((int)first.DayOfWeek + 6) % 7), 42).Select(day => first.AddDays(day)).Select(day => day.Month == month.Month ? $"{day.Day}" : $"({day.Day})").ToArray();
        }

        /// <summary>
        /// Waits until the app's snack bar shows <paramref name="text"/> on the current screen.
        /// </summary>
        private static Task<TextView> SnackAsync(string text)
        {
            // Collects every TextView with the snack bar's id, searching the whole view tree.
            static IEnumerable<TextView> Texts(Android.Views.View view) =>
                (view is TextView textView && view.Id == Resource.Id.tv_custom_bar ? new[] { textView } : Enumerable.Empty<TextView>())
                .Concat(view is ViewGroup group ? Enumerable.Range(0, group.ChildCount).SelectMany(i => Texts(group.GetChildAt(i))) : Enumerable.Empty<TextView>());

            // Searching from the current activity's decor view finds the snack wherever on the
            // window it is shown.
            return RunningProgramFixture.Until(() => Texts(Xamarin.Essentials.Platform.CurrentActivity.Window.DecorView).FirstOrDefault(shown => shown.Text == text));
        }

        [Fact]
        public async Task FlightDuty_AFlightToAnAirportBehindUtc_ShowsItsOffsetWithItsSignAndMinutes()
        {
            // The seed's 1570 in two days flies him from BCN (UTC+1) to St. John's (UTC-3:30): he
            // opens its duty and its flights tab, whose row shows both airports' offsets.
            var calendar = (CalendarViewModel)(await _program.CrewTabsAsync()).CalendarViewModel;
            // The first activity, in day order, with a flight numbered 1570.
            var duty = await RunningProgramFixture.Until(() => calendar.Days?.SelectMany(day => day.Activities ?? Enumerable.Empty<CalendarActivity>())
                .FirstOrDefault(activity => activity.Flights?.Any(flight => flight.FlightNumber == 1570) == true));
            var calendarTab = ((TabbedPage)Application.Current.MainPage).Children.First(tab => tab.Navigation.NavigationStack.FirstOrDefault()?.BindingContext == calendar);
            _program.OnMainThread(() => calendar.SelectedActivityCommand.Execute(duty));
            // Waits for the duty screen with its user loaded, as the 1234 helper does.
            var flightActivity = await RunningProgramFixture.Until(() => calendarTab.Navigation.NavigationStack.LastOrDefault()?.BindingContext is FlightActivityViewModel { User: not null } shown ? shown : null);
            try
            {
                var view = await NativeViewAsync(calendarTab.Navigation.NavigationStack.Last());
                await NativeTouch.TouchAsync(await RunningProgramFixture.Until(() => Descendants(view).OfType<TextView>().FirstOrDefault(header => header.Text == AppResources.Calendar_Activity_Flights_Page_Title)));
                // The row is read as it is shown once bound, since the list makes its rows again
                // on a later layout pass.
                var offsets = await RunningProgramFixture.Until(() => view.FindViewById<ViewGroup>(Resource.Id.recyclerview_fragment_activity_flight_flights)?.GetChildAt(0) is Android.Views.View row
                    && new[] { Resource.Id.flight_departure_value, Resource.Id.flight_arrival_value }.Select(id => row.FindViewById<TextView>(id)?.Text).ToArray() is var shown && shown.All(text => !string.IsNullOrEmpty(text)) ? shown : null);
                // Both offsets show their sign, and the negative one keeps its minutes.
                Assert.Equal(new[] { "+1:00", "-3:30" }, offsets);
            }
            finally
            {
                await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(flightActivity);
            }
        }
    }
}
