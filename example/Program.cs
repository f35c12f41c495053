// The start of Gardaria Employee on this machine. It does Android's part and no more: on the host's
// main thread it makes the app's MainApplication, then starts the launcher activity through the
// Android host stand-in and lets their lifecycle run the program (Setup, App.Initialize, FormsApp,
// AppStart); then it prints the page and view model shown, and the renderers made for the page. With
// "--email X" it then signs in as X as a user does: it types X into the login screen's e-mail view
// and clicks its login button, and prints what is shown after, once it has loaded. The back end
// (stubs/Backend) should be listening on 127.0.0.1:5080.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Runtime;
using Gardaria.Employee.Droid;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;
using Gardaria.Employee.MVVM.ViewModels;
using MvvmCross.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Application = Xamarin.Forms.Application;

namespace Gardaria.Employee.Example
{
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            // The app's data folder: the one given, else a fresh one, so no stored user leaks between runs.
            var appData = Environment.GetEnvironmentVariable("GARDARIA_APP_DATA");
            if (string.IsNullOrWhiteSpace(appData))
            {
                appData = Path.Combine(Path.GetTempPath(), "gardaria-" + Guid.NewGuid().ToString("N"));
                Environment.SetEnvironmentVariable("GARDARIA_APP_DATA", appData);
            }

            // Android's runtime points HOME at the app's files folder, where SpecialFolder.Personal (the
            // database's folder) lands; on Linux that folder is HOME/Documents.
            var home = Path.Combine(appData, "files");
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", home);
            Console.WriteLine("GARDARIA_APP_DATA=" + appData);

            // Android's runtime gives the app a writable culture of the device's locale, for every thread.
            var culture = new CultureInfo(CultureInfo.CurrentCulture.Name);
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            CultureInfo.CurrentCulture = culture;
            CultureInfo.CurrentUICulture = culture;

            // The app process: its Application, then the launcher activity, as Android starts them
            // on the main thread.
            var instrumentation = new Instrumentation();
            MainApplication application = null;
            instrumentation.RunOnMainSync(() =>
            {
                application = new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
                instrumentation.CallApplicationOnCreate(application);
            });
            instrumentation.StartActivitySync(application.PackageManager.GetLaunchIntentForPackage(application.PackageName));

            var shown = await ShownAsync();
            Print("Shown at start:", shown);

            var email = args.SkipWhile(arg => arg != "--email").Skip(1).FirstOrDefault();
            if (email == null)
            {
                return 0;
            }

            if (!(shown?.BindingContext is LoginViewModel login))
            {
                Console.WriteLine("--email needs the login screen; a user is already signed in.");
                return 1;
            }

            // The login screen is the login fragment's view, shown by the renderer of the page's
            // native content.
            var loginView = shown.Descendants().OfType<VisualElement>().Select(Platform.GetRenderer).FirstOrDefault(renderer => renderer != null)?.View;
            var emailView = loginView?.FindViewById<MaterialEditText>(Resource.Id.typeUser);
            var loginButton = loginView?.FindViewById(Resource.Id.loginButton);
            if (emailView == null || loginButton == null)
            {
                Console.WriteLine("The login screen shows no e-mail view and login button.");
                return 1;
            }

            Console.WriteLine("Signing in " + email);
            instrumentation.RunOnMainSync(() =>
            {
                emailView.EditText.Text = email;
                loginButton.PerformClick();
            });

            // Signed in once another screen is shown and has loaded (the login screen is busy until
            // then); refused once the e-mail shows an error.
            for (var waited = 0; waited < 30000 && ((Shown() == shown && !(login.Email.Errors?.Any() ?? false)) || login.IsBusy); waited += 50)
            {
                await Task.Delay(50);
            }

            // A user keeps the app open while the screen shown loads (the tasks its view model shows
            // its loading with); the program ends only then.
            var signedIn = await ShownAsync();
            foreach (var loading in signedIn?.BindingContext?.GetType().GetProperties().Where(property => property.PropertyType == typeof(MvxNotifyTask))
                                                 .Select(property => (MvxNotifyTask)property.GetValue(signedIn.BindingContext)).Where(task => task != null) ?? Enumerable.Empty<MvxNotifyTask>())
            {
                await Task.WhenAny(loading.Task);
            }

            Print("Shown after sign-in:", signedIn);
            foreach (var error in login.Email.Errors ?? Enumerable.Empty<string>())
            {
                Console.WriteLine("  e-mail error: " + error);
            }

            return 0;
        }

        /// <summary>
        /// The page on top (through the modal stack and the navigation page), once it has its view
        /// model; null when none is shown within 30 seconds.
        /// </summary>
        private static async Task<Page> ShownAsync()
        {
            for (var waited = 0; waited < 30000; waited += 50)
            {
                var page = Shown();
                if (page?.BindingContext != null)
                {
                    return page;
                }

                await Task.Delay(50);
            }

            return null;
        }

        /// <summary>
        /// The page on top, through the modal stack and the navigation page.
        /// </summary>
        private static Page Shown()
        {
            var page = Application.Current?.MainPage;
            page = page?.Navigation.ModalStack.LastOrDefault() ?? page;
            while (page is NavigationPage navigationPage && navigationPage.CurrentPage != null)
            {
                page = navigationPage.CurrentPage;
            }

            return page;
        }

        private static void Print(string title, Page page)
        {
            Console.WriteLine(title);
            Console.WriteLine("  main page:  " + Application.Current?.MainPage?.GetType().FullName);
            Console.WriteLine("  page:       " + page?.GetType().FullName);
            Console.WriteLine("  view model: " + page?.BindingContext?.GetType().FullName);
            Console.WriteLine("  renderers:  " + string.Join(", ", page?.Descendants().OfType<VisualElement>().Select(Platform.GetRenderer)
                                                                     .Where(renderer => renderer != null).Select(renderer => renderer.GetType().Name) ?? Enumerable.Empty<string>()));
        }
    }
}
