using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Runtime;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gardaria.Employee.Droid;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.MVVM.ViewModels;
using Gardaria.Employee.MVVM.ViewModels.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Notify.MVVM.ViewModels.MoreOptions;
using Gardaria.Employee.Notify.MVVM.ViewModels.Procedures;
using Gardaria.Employee.Notify.MVVM.ViewModels.Procedures.Models;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using Application = Xamarin.Forms.Application;
using NotifyHomeViewModel = Gardaria.Employee.Notify.MVVM.ViewModels.HomeViewModel;
using StaffHomeViewModel = Gardaria.Employee.Staff.MVVM.HomeViewModel;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// The program started once in this process, as example/ starts it (MainApplication, then the
    /// launcher activity), against the back-end stand-in on loopback, with the seeded staff member
    /// signed in through the login screen. The tests of the collection run one after another with
    /// nothing in between, so no other test replaces the container (Mvx.IoCProvider) meanwhile.
    /// </summary>
    public sealed class RunningProgramFixture : IDisposable
    {
        private readonly StartAndSignInTests.BackendFixture _backend = new StartAndSignInTests.BackendFixture();
        private readonly string _appData = Path.Combine(Path.GetTempPath(), "gardaria-jobs-" + Guid.NewGuid().ToString("N"));
        private readonly Instrumentation _instrumentation = new Instrumentation();
        private string _signedIn;

        public RunningProgramFixture()
        {
            // The app's data folder, and HOME where Android points it (SpecialFolder.Personal is
            // HOME/Documents on Linux), before the program reads either.
            var home = Path.Combine(_appData, "files");
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Environment.SetEnvironmentVariable("GARDARIA_APP_DATA", _appData);
            Environment.SetEnvironmentVariable("HOME", home);

            // Android's runtime gives the app a writable culture of the device's locale, for every thread.
            var culture = new CultureInfo(CultureInfo.CurrentCulture.Name);
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            CultureInfo.CurrentCulture = culture;
            CultureInfo.CurrentUICulture = culture;

            MainApplication application = null;
            _instrumentation.RunOnMainSync(() =>
            {
                application = new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
                _instrumentation.CallApplicationOnCreate(application);
            });
            _instrumentation.StartActivitySync(application.PackageManager.GetLaunchIntentForPackage(application.PackageName));
        }

        /// <summary>
        /// Signs in <paramref name="email"/> on the login screen and returns the home view model
        /// shown, going back to it (closing what a job opened on top of it, as the back button
        /// does) when a test before opened a job. When another user is signed in, that user first
        /// signs out through the logout its home offers, as a user switching accounts does.
        /// </summary>
        public async Task<TViewModel> SignedInAsync<TViewModel>(string email) where TViewModel : class
        {
            if (_signedIn != email)
            {
                var login = await SignedOutAsync();
                await SignInAsync(email);

                // Signed in once the home is shown and has loaded (the login screen is busy until
                // then): her tiles, or his buttons, enabled once his permissions are in.
                await Until(() => Shown() is LoginViewModel ? null : Shown());
                await Until(() => login.IsBusy ? null : login);
                if (Shown() is StaffHomeViewModel staffHome)
                {
                    await (await Until(() => staffHome.LoadUserInfoTask)).Task;
                }
                else if (Shown() is NotifyHomeViewModel crewHome)
                {
                    await Until(() => crewHome.IsPermissionsLoaded && !crewHome.IsBusy ? crewHome : null);
                }

                _signedIn = email;
            }
            else
            {
                await BackToHomeAsync();
            }

            return await ShownAsync<TViewModel>();
        }

        /// <summary>
        /// Signs out the user signed in, if any, through the logout the home offers, and returns
        /// the login screen's view model.
        /// </summary>
        public async Task<LoginViewModel> SignedOutAsync()
        {
            if (_signedIn != null)
            {
                var home = await BackToHomeAsync();
                await Tap(() => home.CmdCloseSession.ExecuteAsync());
                _signedIn = null;
            }

            return await ShownAsync<LoginViewModel>();
        }

        /// <summary>
        /// Signs in as a user does on the login screen, the login fragment's view: types the
        /// e-mail into its e-mail view and clicks its login button, on the main thread. Returns
        /// the e-mail view.
        /// </summary>
        public async Task<MaterialEditText> SignInAsync(string email)
        {
            var login = await Until(() => ShownPage()?.BindingContext is LoginViewModel ? ShownPage() : null);
            var view = (await Until(() => login.Descendants().OfType<NativePage>().Select(Platform.GetRenderer).FirstOrDefault())).View;
            var emailView = view.FindViewById<MaterialEditText>(Resource.Id.typeUser);
            OnMainThread(() =>
            {
                emailView.EditText.Text = email;
                view.FindViewById(Resource.Id.loginButton).PerformClick();
            });
            return emailView;
        }

        /// <summary>
        /// The crew member's crew area, its tabs, opened with his home's button as he taps it; the
        /// tabs then take the home's place.
        /// </summary>
        public async Task<TabsViewModel> CrewTabsAsync()
        {
            if (await SignedInAsync<BaseViewModel>("luis.martin@airline.example") is NotifyHomeViewModel crewHome)
            {
                await Tap(() => crewHome.CmdStartNotify.ExecuteAsync());
            }

            return await ShownAsync<TabsViewModel>();
        }

        /// <summary>
        /// The crew area's More options tab, made current as he taps it: its view model, its page
        /// and the tab shown before, to go back to.
        /// </summary>
        public async Task<(MoreOptionsTabViewModel Options, Page Tab, Page FirstTab)> MoreOptionsTabAsync()
        {
            var moreOptions = (MoreOptionsTabViewModel)(await CrewTabsAsync()).MoreOptionsTabViewModel;
            var tabbedPage = (TabbedPage)Application.Current.MainPage;
            var firstTab = tabbedPage.CurrentPage;
            var moreOptionsTab = tabbedPage.Children.First(tab => tab.Navigation.NavigationStack.FirstOrDefault()?.BindingContext == moreOptions);
            OnMainThread(() => tabbedPage.CurrentPage = moreOptionsTab);
            return (moreOptions, moreOptionsTab, firstTab);
        }

        /// <summary>
        /// Touches the Procedures tab's entry of <paramref name="code"/> once the tab has loaded its
        /// list (it takes no tap while busy); an entry shown with an error (its reference data not
        /// stored yet) is first pulled to refresh, as the user does.
        /// </summary>
        public async Task OpenProcedureAsync(ProceduresViewModel procedures, string code)
        {
            ProcedureItemViewModel Entry() => procedures.IsBusy ? null : procedures.Procedures?.SelectMany(group => group).FirstOrDefault(procedure => procedure.Code == code);
            var entry = await Until(Entry);
            for (var pulls = 0; (entry.HasErrors || entry.IsBusy) && pulls < 20; pulls++)
            {
                await procedures.CmdRefresh.ExecuteAsync();
                await Task.Delay(500);
                entry = await Until(Entry);
            }

            // The entry's tile in the tab's list, swiped into the screen and touched where it shows.
            var tab = ((TabbedPage)Application.Current.MainPage).Children.First(shown => shown.Navigation.NavigationStack.FirstOrDefault()?.BindingContext == procedures);
            var view = (await Until(() => tab.Navigation.NavigationStack[0].Descendants().OfType<NativePage>().Select(Platform.GetRenderer).FirstOrDefault())).View;
            var list = view.FindViewById<RecyclerView>(Resource.Id.proceduresList);
            var row = await Until(() => Enumerable.Range(0, list.ChildCount).Select(list.GetChildAt).FirstOrDefault(shown => shown.FindViewById<TextView>(Resource.Id.procedure_text)?.Text == entry.Title));
            await NativeTouch.SwipeToAsync(list, row);
            int Screens() => tab.Navigation.NavigationStack.Count + Application.Current.MainPage.Navigation.ModalStack.Count + PopupNavigation.Instance.PopupStack.Count;
            var before = Screens();
            for (var touches = 1; ; touches++)
            {
                await NativeTouch.TouchAsync(row.FindViewById(Resource.Id.procedure_layout));

                // The tab is busy while the procedure it opens loads. A touch it ignored, busy
                // with a refresh of its own, opens nothing: she touches the tile again.
                await Until(() => procedures.IsBusy ? null : procedures);
                for (var waited = 0; Screens() == before && waited < 3000; waited += 100)
                    await Task.Delay(100);
                if (Screens() != before || touches == 3)
                    break;
            }
        }

        /// <summary>
        /// Runs the action on the main thread, as a user's taps run, and waits for it.
        /// </summary>
        public void OnMainThread(Action action) => OnMain(action);

        private static void OnMain(Action action)
        {
            if (Android.OS.Looper.MainLooper.IsCurrentThread)
                action();
            else
                new Instrumentation().RunOnMainSync(action);
        }

        /// <summary>
        /// A client of the back-end stand-in signed in as <paramref name="email"/>, with the token
        /// the sign-in stand-in issues.
        /// </summary>
        public static HttpClient BackendClient(string email)
        {
            var user = Convert.ToBase64String(Encoding.UTF8.GetBytes(email)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("Authorization", $"Bearer standin.{user}.{DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds()}");
            return client;
        }

        /// <summary>
        /// Taps as the user does, on the main thread (what the tap opens is built there), and
        /// returns what the tap started.
        /// </summary>
        public Task Tap(Func<Task> action)
        {
            Task tapped = null;
            OnMainThread(() => tapped = action());
            return tapped;
        }

        /// <summary>
        /// Closes what a job opened on top of the home of the user signed in (the staff home, the
        /// crew home or, once opened, the crew area's tabs, which take its place), as the back
        /// button does: the popups on top first, then the pages, in the tabs those of each tab;
        /// the tabs then show their first tab, as they open. Returns that home.
        /// </summary>
        private async Task<BaseViewModel> BackToHomeAsync()
        {
            while (PopupNavigation.Instance.PopupStack.Any())
            {
                await PopupNavigation.Instance.PopAsync();
            }

            static bool IsHome(object shown) => shown is StaffHomeViewModel || shown is NotifyHomeViewModel || shown is TabsViewModel;
            var navigation = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
            for (var back = 0; back < 5 && Shown() is IMvxViewModel top && !IsHome(top); back++)
            {
                await navigation.Close(top);
            }

            if (Application.Current.MainPage is TabbedPage tabs)
            {
                foreach (var tab in tabs.Children)
                {
                    for (var back = 0; back < 5 && tab.Navigation.NavigationStack.Count > 1 && tab.Navigation.NavigationStack.Last().BindingContext is IMvxViewModel top; back++)
                    {
                        await navigation.Close(top);
                    }
                }

                OnMainThread(() => tabs.CurrentPage = tabs.Children[0]);
            }

            return await ShownAsync<BaseViewModel>();
        }

        /// <summary>
        /// The view model of the page on top once it is a <typeparamref name="TViewModel"/>.
        /// </summary>
        public static async Task<TViewModel> ShownAsync<TViewModel>() where TViewModel : class
        {
            object shown = null;
            for (var waited = 0; waited < 30000; waited += 50)
            {
                shown = Shown();
                if (shown is TViewModel viewModel)
                {
                    return viewModel;
                }

                await Task.Delay(50);
            }

            throw new Xunit.Sdk.XunitException($"{typeof(TViewModel).Name} is not shown; {shown?.GetType().Name ?? "nothing"} is.");
        }

        /// <summary>
        /// The view model of the page on top, through the modal stack and the navigation page.
        /// </summary>
        internal static object Shown() => ShownPage()?.BindingContext;

        internal static Page ShownPage()
        {
            var page = Application.Current?.MainPage;
            page = page?.Navigation.ModalStack.LastOrDefault() ?? page;
            while (page is NavigationPage navigationPage && navigationPage.CurrentPage != null)
            {
                page = navigationPage.CurrentPage;
            }

            return page;
        }

        /// <summary>
        /// The value once the program has set it (a screen loads in the background when it opens),
        /// read on the main thread, as the screen is, between the changes the program makes there.
        /// </summary>
        public static async Task<T> Until<T>(Func<T> value) where T : class
        {
            for (var waited = 0; waited < 30000; waited += 50)
            {
                T read = null;
                OnMain(() => read = value());
                if (read is T set)
                {
                    return set;
                }

                await Task.Delay(50);
            }

            throw new Xunit.Sdk.XunitException(typeof(T).Name + " was not set within 30 s.");
        }

        /// <summary>
        /// Taps the home's tile named <paramref name="name"/> as its page does (the tile's command
        /// with its IsEnabled), once the home has loaded its user and can run it.
        /// </summary>
        public static async Task TapTileAsync(StaffHomeViewModel home, string name)
        {
            for (var waited = 0; waited < 30000; waited += 50)
            {
                var tile = home.Modules.FirstOrDefault(module => module.Name == name);
                if (tile != null && tile.Command.CanExecute(tile.IsEnabled))
                {
                    await tile.Command.ExecuteAsync(tile.IsEnabled);
                    return;
                }

                await Task.Delay(50);
            }

            throw new Xunit.Sdk.XunitException($"The home shows no tile {name} that can be tapped (tiles: {string.Join(", ", home.Modules.Select(module => module.Name))}; {home.LoadUserInfoTask?.Task.Exception?.InnerException?.Message}).");
        }

        public void Dispose()
        {
            _backend.Dispose();
            try
            {
                Directory.Delete(_appData, true);
            }
            catch (IOException)
            {
                // The program may still hold its database open; the temporary folder stays.
            }
        }
    }

    /// <summary>
    /// Run on its own, after the other tests: its back-end stand-in takes the port that
    /// StartAndSignInTests' back end takes, and the program holds the container the other tests
    /// replace.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public sealed class RunningProgramCollection : ICollectionFixture<RunningProgramFixture>
    {
        public const string Name = "The running program";
    }
}
