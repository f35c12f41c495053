using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.MVVM.Models.Enums;
using Gardaria.Employee.Notify.MVVM.ViewModels.CabinAnnualRouteCheck;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;
using Gardaria.Employee.Notify.MVVM.ViewModels.HopOn;
using Gardaria.Employee.Notify.MVVM.ViewModels.Procedures;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xunit;
using Application = Xamarin.Forms.Application;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// Crew jobs of the procedures and the calendar, signed in as the seeded captain, against the
    /// back-end stand-in the running program talks to.
    /// </summary>
    [Collection(RunningProgramCollection.Name)]
    public class CrewProceduresJobTests
    {
        private const string CrewEmail = "luis.martin@airline.example";
        private readonly RunningProgramFixture _program;

        public CrewProceduresJobTests(RunningProgramFixture program)
        {
            _program = program;
        }

        [Fact]
        public async Task Procedures_TheTabListsTheProceduresOfMyPermissions_AndTheRouteCheckOpensOnMyFlight()
        {
            var tabs = await _program.CrewTabsAsync();
            var procedures = (ProceduresViewModel)tabs.ProceduresViewModel;

            // Listed by type once the permissions are in.
            var codes = await RunningProgramFixture.Until(() => procedures.Procedures?.SelectMany(group => group).Select(p => p.Code).ToArray() is { } listed
                && listed.Contains("HopOn") ? listed : null);
            Assert.Equal(new[]
            {
                "Flight", "Vibration", "ExcessActivity", "Incidencia", "Moc", "ARCK", "EBT", "Simulator", "CARCK", "CCIC",
                "AdditionalCrew", "HopOn", "Medic", "AdditionalCrewManagement"
            }, codes);

            // The cabin route check opens on today's flight on which the captain is the checker.
            await OpenProcedureAsync<CabinAnnualRouteCheckViewModel>(procedures, "CARCK", async shown =>
            {
                var flights = await RunningProgramFixture.Until(() => !shown.IsBusy && shown.HasData ? shown.Flights : null);
                Assert.Equal(new short[] { 1234 }, flights.Select(flight => flight.FlightNumber));
            });
        }

        [Fact]
        public async Task CallMePlease_FromTheDutyUnderWay_ReachesCrewControlAsAHandover()
        {
            var tabs = await _program.CrewTabsAsync();
            var calendar = (CalendarViewModel)tabs.CalendarViewModel;

            // The duty the seed places around the time the back end started.
            var duty = await RunningProgramFixture.Until(() => calendar.Days?.SelectMany(day => day.Activities ?? Enumerable.Empty<Gardaria.Employee.Notify.MVVM.Models.Calendar.CalendarActivity>())
                .FirstOrDefault(activity => activity.Flights?.Any(flight => flight.FlightNumber == 1236) == true));
            var calendarTab = ((TabbedPage)Application.Current.MainPage).Children.First(tab => tab.Navigation.NavigationStack.FirstOrDefault()?.BindingContext == calendar);

            calendar.SelectedActivityCommand.Execute(duty);
            var flightActivity = await RunningProgramFixture.Until(() => calendarTab.Navigation.NavigationStack.LastOrDefault()?.BindingContext as FlightActivityViewModel);
            try
            {
                // The button shows once the view permissions are read.
                await RunningProgramFixture.Until(() => flightActivity.ShowCallMePlease ? flightActivity : null);
                await flightActivity.CallMePleaseCommand.ExecuteAsync();

                // Crew control's tasks of the HANDOVER category (id 1 in the seed) for the captain.
                var tasks = await BackendAsync("/v1/crew-control/handover/task/filter", "{\"CrewIdList\":[10234],\"CategoriesList\":[1]}");
                Assert.Equal(new[] { "CALL ME PLEASE - CP LMR (10234) (BCN)" }, tasks.Select(task => (string)task["Title"]));
            }
            finally
            {
                await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(flightActivity);
            }
        }

        [Fact]
        public async Task HopOn_ARouteIRequest_ShowsAsPending()
        {
            var tabs = await _program.CrewTabsAsync();
            var procedures = (ProceduresViewModel)tabs.ProceduresViewModel;
            await OpenProcedureAsync<HopViewModel>(procedures, "HopOn", async hop =>
            {
                var route = await RunningProgramFixture.Until(() => hop.IsBusy ? null : hop.HopRoutesList.FirstOrDefault());

                // The user taps the route, then the confirm button of the bottom sheet it shows.
                _program.OnMainThread(() => hop.RequestRouteCommand.Execute(route));
                await CrewEvaluationsJobTests.TapSheetButtonAsync(_program, Gardaria.Employee.Notify.Resources.AppResources.HopOn_Confirm_Request);

                var request = await RunningProgramFixture.Until(() => hop.HopRequestsList.SelectMany(group => group).FirstOrDefault());
                Assert.Equal((route.RouteName, HopOnStatus.Pending), (request.RouteName, request.Status));
            });
        }

        /// <summary>
        /// Taps the Procedures tab and its entry of <paramref name="code"/>, checks what opens in
        /// that tab, then goes back as the back button and the first tab do.
        /// </summary>
        private async Task OpenProcedureAsync<TViewModel>(ProceduresViewModel procedures, string code, Func<TViewModel, Task> check)
            where TViewModel : class, IMvxViewModel
        {
            var tabbedPage = (TabbedPage)Application.Current.MainPage;
            var firstTab = tabbedPage.CurrentPage;
            var proceduresTab = tabbedPage.Children.First(tab => tab.Navigation.NavigationStack.FirstOrDefault()?.BindingContext == procedures);
            _program.OnMainThread(() => tabbedPage.CurrentPage = proceduresTab);
            TViewModel shown = null;
            try
            {
                await _program.OpenProcedureAsync(procedures, code);
                shown = await RunningProgramFixture.Until(() => proceduresTab.Navigation.NavigationStack.LastOrDefault()?.BindingContext as TViewModel);
                await check(shown);
            }
            finally
            {
                if (shown != null)
                {
                    await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(shown);
                }

                _program.OnMainThread(() => tabbedPage.CurrentPage = firstTab);
            }
        }

        /// <summary>
        /// What the back-end stand-in holds, read as the signed-in captain.
        /// </summary>
        private static async Task<JArray> BackendAsync(string path, string body)
        {
            using var client = RunningProgramFixture.BackendClient(CrewEmail);
            var response = await client.PostAsync("http://127.0.0.1:5080/Gardaria.GardariaUp.WebAPI/api" + path, new StringContent(body, Encoding.UTF8, "application/json"));
            return JArray.Parse(await response.Content.ReadAsStringAsync());
        }
    }
}
