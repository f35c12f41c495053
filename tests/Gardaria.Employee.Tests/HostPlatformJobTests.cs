using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Android.Views;
using Gardaria.Employee.Droid;
using Gardaria.Employee.Droid.Controls.Calendar;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Notify.MVVM.Models.Calendar;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar;
using Gardaria.Employee.Notify.MVVM.ViewModels.MoreOptions;
using Gardaria.Employee.Notify.MVVM.ViewModels.MoreOptions.ApplicationDirectory;
using Gardaria.Employee.Resources;
using MvvmCross;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Navigation;
using WelsaLin.Domain.Calendar.ValueObject.Settings;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using Application = Xamarin.Forms.Application;
using NotifyHomeViewModel = Gardaria.Employee.Notify.MVVM.ViewModels.HomeViewModel;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// Jobs done on the Android head's native screens, as the host shows them (a page's native
    /// content is its fragment's view, made by the page's renderer): the user types and clicks on
    /// the main thread, as on the device.
    /// </summary>
    [Collection(RunningProgramCollection.Name)]
    public class HostPlatformJobTests
    {
        private const string CrewEmail = "luis.martin@airline.example";
        private readonly RunningProgramFixture _program;

        public HostPlatformJobTests(RunningProgramFixture program)
        {
            _program = program;
        }

        [Fact]
        public async Task Login_TheLoginFragmentsEmailAndButton_ShowARefusalUnderTheEmail_OrTheCrewHome()
        {
            var login = await _program.SignedOutAsync();

            var emailView = await _program.SignInAsync("nobody@airline.example");

            await RunningProgramFixture.Until(() => emailView.Error);
            Assert.Equal(AppResources.Login_Error_Refused, emailView.Error);
            Assert.Equal("nobody@airline.example", login.Email.Value);

            await _program.SignedInAsync<NotifyHomeViewModel>(CrewEmail);
        }

        [Fact]
        public async Task CalendarSettings_ChangedAndConfirmed_RedrawTheCalendarInTheChosenTime()
        {
            var tabs = await _program.CrewTabsAsync();
            var calendar = (CalendarViewModel)tabs.CalendarViewModel;
            var days = await RunningProgramFixture.Until(() => calendar.Days);

            // The calendar tab is the calendar fragment's month grid, showing the roster.
            var calendarPage = ((NavigationPage)((TabbedPage)Application.Current.MainPage).CurrentPage).RootPage;
            var calendarFragment = await NativeViewAsync(calendarPage);
            var calendarView = calendarFragment.FindViewById<CalendarView>(Resource.Id.CalendarControl);
            await RunningProgramFixture.Until(() => calendarView.Days == days ? calendarView : null);

            var original = CalendarSettings.TimeZone;
            try
            {
                var redrawn = await ChooseTimeAsync(calendar, Resource.Id.titleRightImageExpandContainer_base);

                // Every activity shows its base time: UTC plus the offset the seed gives BCN for
                // its date (this year's); the grid and its time line show the redrawn calendar.
                var activities = redrawn.SelectMany(day => day.Activities ?? Enumerable.Empty<CalendarActivity>())
                                        .Where(activity => activity.Activity.UtcBeginActivity.Year == DateTime.Today.Year).ToList();
                Assert.NotEmpty(activities);
                Assert.All(activities, activity => Assert.Contains((activity.BeginActivity - activity.Activity.UtcBeginActivity).TotalMinutes, new[] { 60.0, 120.0 }));
                Assert.Same(redrawn, calendarView.Days);
                var timeLine = calendarFragment.FindViewById<Android.Widget.TextView>(Resource.Id.CalendarSettingTextView);
                await RunningProgramFixture.Until(() => timeLine.Text == "CBT" ? timeLine : null);
            }
            finally
            {
                // Back to the time he had.
                if (CalendarSettings.TimeZone != original)
                {
                    await ChooseTimeAsync(calendar, original == CalendarTimeZone.Utc ? Resource.Id.titleRightImageExpandContainer_utc : Resource.Id.titleRightImageExpandContainer_airport);
                }
            }
        }

        [Fact]
        public async Task ApplicationDirectory_ListsMyDirectoryApps_AndASuggestionIsSent()
        {
            // The user taps the More options tab, then its last entry, the applications directory.
            var (moreOptions, _, firstTab) = await _program.MoreOptionsTabAsync();
            try
            {
                var entry = await RunningProgramFixture.Until(() => moreOptions.Options.Count == 6 ? moreOptions.Options.Last() : null);
                _program.OnMainThread(() => entry.Command.Execute(null));
                var directory = await RunningProgramFixture.Until(() => TabTop().BindingContext as ApplicationDirectoryViewModel);

                // The list shows the seed's directory apps of his rank, in their order.
                var view = await NativeViewAsync(TabTop());
                var list = await RunningProgramFixture.Until(() => view.FindViewById<MvxRecyclerView>(Resource.Id.applicationsList) is MvxRecyclerView rows && rows.ChildCount > 0 ? rows : null);
                string[] Titles() => Enumerable.Range(0, list.ChildCount).Select(i => list.GetChildAt(i).FindViewById<Android.Widget.TextView>(Resource.Id.application_title).Text).ToArray();
                Assert.Equal(SeedDirectoryApps("CP"), Titles());

                // A search that finds nothing offers the suggestion, which the user writes and sends.
                var suggestionLayout = view.FindViewById(Resource.Id.suggestionLayout);
                _program.OnMainThread(() => view.FindViewById<MaterialEditText>(Resource.Id.applicationsSearchField).EditText.Text = "no such app");
                await RunningProgramFixture.Until(() => suggestionLayout.Visibility == ViewStates.Visible && list.ChildCount == 0 ? suggestionLayout : null);
                _program.OnMainThread(() => view.FindViewById(Resource.Id.suggestionButton).PerformClick());

                await RunningProgramFixture.ShownAsync<SuggestionsViewModel>();
                var suggestionView = await NativeViewAsync(RunningProgramFixture.ShownPage());
                _program.OnMainThread(() =>
                {
                    suggestionView.FindViewById<MaterialEditText>(Resource.Id.suggestionTextField).EditText.Text = "Crew rest app, with the roster offline";
                    suggestionView.FindViewById(Resource.Id.sendSuggestionButton).PerformClick();
                });

                // Sent: tracked whole, as he wrote it, and the directory is back, its search cleared.
                await RunningProgramFixture.Until(() => Application.Current.MainPage.Navigation.ModalStack.Count == 0 ? directory : null);
                Assert.Same(directory, TabTop().BindingContext);
                Assert.Contains(Firebase.Analytics.FirebaseAnalytics.GetInstance(Android.App.Application.Context).Events, e => e.Key == "directoryapp_suggestion" && e.Value.GetString("Suggestion") == "Crew rest app, with the roster offline");
                Assert.Equal(string.Empty, directory.SearchText);
            }
            finally
            {
                // Back to the crew area as it opens, as the back button and the first tab do.
                if (TabTop().BindingContext is ApplicationDirectoryViewModel shown)
                {
                    await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(shown);
                }

                _program.OnMainThread(() => ((TabbedPage)Application.Current.MainPage).CurrentPage = firstTab);
            }
        }

        /// <summary>
        /// Opens the calendar settings from the calendar (its floating menu's entry, touched), taps the
        /// section of a time and confirms, as the user does on the settings fragment; returns the
        /// days the calendar redraws with.
        /// </summary>
        private async Task<System.Collections.ObjectModel.ObservableCollection<CalendarItem>> ChooseTimeAsync(CalendarViewModel calendar, int sectionId)
        {
            var days = calendar.Days;
            await CrewCalendarJobTests.TouchCalendarMenuAsync(calendar, Notify.Resources.AppResources.Calendar_Configuration);
            var settings = await RunningProgramFixture.Until(() => TabTop().BindingContext as CalendarSettingsViewModel);
            await RunningProgramFixture.Until(() => settings.UtcSelected || settings.BaseSelected || settings.AirportSelected ? settings : null);

            var view = await NativeViewAsync(TabTop());
            _program.OnMainThread(() =>
            {
                view.FindViewById(sectionId).FindViewById(Resource.Id._header).PerformClick();
                view.FindViewById(Resource.Id.buttonConfirm).PerformClick();
            });

            return await RunningProgramFixture.Until(() => calendar.Days != days ? calendar.Days : null);
        }

        /// <summary>
        /// The page on top of the crew area's current tab.
        /// </summary>
        private static Page TabTop() => ((NavigationPage)((TabbedPage)Application.Current.MainPage).CurrentPage).CurrentPage;

        /// <summary>
        /// The view of the page's native content, once its renderer has made it.
        /// </summary>
        private static async Task<Android.Views.View> NativeViewAsync(Page page)
        {
            var renderer = await RunningProgramFixture.Until(() => page.Descendants().OfType<NativePage>().Select(Platform.GetRenderer).FirstOrDefault());
            return renderer.View;
        }

        /// <summary>
        /// The titles of the seed's active directory apps that the rank may use, in their order.
        /// </summary>
        private static string[] SeedDirectoryApps(string rank)
        {
            var root = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "GardariaEmployee.sln")))
            {
                root = root.Parent;
            }

            using var seed = JsonDocument.Parse(File.ReadAllText(Path.Combine(root.FullName, "stubs", "Backend", "seed.json")));
            return seed.RootElement.GetProperty("functionalities").EnumerateArray()
                .Where(f => f.GetProperty("IsActive").GetBoolean() && f.GetProperty("FunctionalityType").GetInt32() is 3 or 4)
                .Where(f => !f.TryGetProperty("Ranks", out var ranks) || ranks.ValueKind != JsonValueKind.Array || ranks.EnumerateArray().Any(r => r.GetString() == rank))
                .OrderBy(f => f.GetProperty("Order").GetInt32())
                .Select(f => f.GetProperty("ExternalApplicationData").GetProperty("Title").GetString())
                .ToArray();
        }
    }
}
