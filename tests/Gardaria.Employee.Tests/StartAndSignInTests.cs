/*
 * Checks the program's start and sign-in from the outside by running each start as a separate
 * process and reading what it prints. A fixture starts the back-end program once for the whole
 * class and stops it when the class is done. Each test gets a fresh data folder, so starts within
 * one test share the stored user and starts in different tests do not. The Shown helper picks the
 * page and view model out of the printed text, and each test asserts on that pair.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Gardaria.Employee.MVVM.ViewModels;
using Gardaria.Employee.Resources;
using Xunit;
using NotifyHomeViewModel = Gardaria.Employee.Notify.MVVM.ViewModels.HomeViewModel;
using StaffHomeViewModel = Gardaria.Employee.Staff.MVVM.HomeViewModel;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// The program's start and its sign-in, run the way example/ runs them: each start is the
    /// example program in a process of its own (Android starts the app once per process, and so
    /// do the setup and the app start), with its own data folder, against the back-end stand-in on
    /// loopback that the fixture starts. A signed-in user stays stored in the data folder, so the
    /// next start in that folder finds it, as on the device.
    /// </summary>
    public partial class StartAndSignInTests : IClassFixture<StartAndSignInTests.BackendFixture>, IDisposable
    {
        private const string CrewEmail = "luis.martin@airline.example";
        private const string StaffEmail = "ana.garcia@airline.example";
        /// <summary>
        /// Shown matches these titles against whole trimmed lines, so they must equal the printed
        /// headers exactly, colon included.
        /// </summary>
        private const string StartTitle = "Shown at start:";
        private const string SignInTitle = "Shown after sign-in:";

        /// <summary>
        /// Runs the built back-end stand-in (stubs/Backend) on 127.0.0.1:5080, the address the
        /// app's settings name, until the tests of the class are done.
        /// </summary>
        public sealed class BackendFixture : IDisposable
        {
            /// <summary>
            /// The back-end process, which is killed with its child processes on Dispose.
            /// </summary>
            private readonly Process _backend;

            public BackendFixture()
            {
                var start = new ProcessStartInfo("dotnet") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                start.ArgumentList.Add(BuiltPath("stubs/Backend", "Backend.dll"));
                start.ArgumentList.Add("--port");
                start.ArgumentList.Add("5080");
                _backend = Process.Start(start);
                // Both redirected streams are read from the start so the back end cannot stall on
                // a full pipe; the stderr text is kept for the failure message.
                var error = _backend.StandardError.ReadToEndAsync();
                _backend.StandardOutput.ReadToEndAsync();

                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(2) };
                // Polls about every 200 ms and gives up once the count passes 60000. The last try
                // happens at 60000, so there are 301 tries, and real time can run longer because
                // each request may itself wait up to 2 seconds.
                for (var waited = 0; ; waited += 200)
                {
                    if (_backend.HasExited || waited > 60000)
                    {
                        // A throwing constructor leaves no fixture for anyone to dispose, so the
                        // process is stopped here before throwing.
                        Dispose();
                        throw new InvalidOperationException("The back-end stand-in did not start on 127.0.0.1:5080: " + error.Result);
                    }

                    try
                    {
                        // Any HTTP answer, error statuses included, means the port is listening.
                        // Refused connections and timeouts surface from Wait as an
                        // AggregateException and lead to another try.
                        client.GetAsync("http://127.0.0.1:5080/").Wait();
                        return;
                    }
                    catch (AggregateException)
                    {
                        System.Threading.Thread.Sleep(200);
                    }
                }
            }

            public void Dispose()
            {
                if (!_backend.HasExited)
                {
                    _backend.Kill(true);
                    _backend.WaitForExit();
                }

                _backend.Dispose();
            }
        }

        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets its own empty folder
        /// under the temp path.
        /// </summary>
        private readonly string _appData = Path.Combine(Path.GetTempPath(), "gardaria-test-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The folder exists only if the program wrote into it; the recursive delete removes
            // the stored user along with everything else.
            if (Directory.Exists(_appData))
            {
                Directory.Delete(_appData, true);
            }
        }

        [Fact]
        public async Task WithNoUserStored_TheStartShowsTheLoginScreen()
        {
            var output = await RunProgramAsync();

            var (page, viewModel) = Shown(output, StartTitle);
            Assert.Equal(typeof(LoginViewModel).FullName, viewModel);
            Assert.Equal("Gardaria.Employee.Forms.Pages.LoginPage", page);
        }

        [Fact]
        public async Task ACrewMember_SignsInFromTheStart_SeesTheCrewHome_AndFindsItAgainAtTheNextStart()
        {
            var signIn = await RunProgramAsync("--email", CrewEmail);

            Assert.Equal(typeof(LoginViewModel).FullName, Shown(signIn, StartTitle).ViewModel);
            var (page, viewModel) = Shown(signIn, SignInTitle);
            Assert.Equal(typeof(NotifyHomeViewModel).FullName, viewModel);
            Assert.Equal("Gardaria.Employee.Notify.Forms.Pages.HomePage", page);
            Assert.DoesNotContain("e-mail error:", signIn);

            // This second start gets no arguments, so it can only reach the home screen through
            // the user stored by the first start.
            var next = await RunProgramAsync();

            // The tuple comparison requires both the page and the view model to match the ones
            // shown after sign-in.
            Assert.Equal((page, viewModel), Shown(next, StartTitle));
        }

        [Fact]
        public async Task AStaffMember_SignsInFromTheStart_SeesTheStaffHome_AndFindsItAgainAtTheNextStart()
        {
            var signIn = await RunProgramAsync("--email", StaffEmail);

            var (page, viewModel) = Shown(signIn, SignInTitle);
            Assert.Equal(typeof(StaffHomeViewModel).FullName, viewModel);
            Assert.Equal("Gardaria.Employee.Staff.Forms.Pages.HomePage", page);

            var next = await RunProgramAsync();

            Assert.Equal((page, viewModel), Shown(next, StartTitle));
        }

        [Fact]
        public async Task ACompanyEmailTheBackEndDoesNotKnow_StaysOnTheLoginScreenWithTheRefusal_AndStoresNobody()
        {
            var signIn = await RunProgramAsync("--email", "nobody@airline.example");

            Assert.Equal(typeof(LoginViewModel).FullName, Shown(signIn, SignInTitle).ViewModel);
            // The expected text comes from the invariant-culture resource, matching the program
            // run with LC_ALL set to C. Lines are compared whole after trailing carriage returns
            // are trimmed, so Windows line endings still match.
            Assert.Contains("  e-mail error: " + AppResources.ResourceManager.GetString(nameof(AppResources.Login_Error_Refused), System.Globalization.CultureInfo.InvariantCulture), signIn.Split('\n').Select(line => line.TrimEnd('\r')));

            var next = await RunProgramAsync();

            // A refused sign-in must store nobody, so the next start falls back to the login
            // screen.
            Assert.Equal(typeof(LoginViewModel).FullName, Shown(next, StartTitle).ViewModel);
        }

        /// <summary>
        /// Runs the built example program in this test's data folder and returns what it printed:
        /// its output, then its log.
        /// </summary>
        private async Task<string> RunProgramAsync(params string[] args)
        {
            var start = new ProcessStartInfo("dotnet") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            start.ArgumentList.Add(BuiltPath("example", "Gardaria.Employee.Example.dll"));
            foreach (var arg in args)
            {
                start.ArgumentList.Add(arg);
            }

            // This points the program at the test's own folder, so starts within a test share the
            // stored user.
            start.Environment["GARDARIA_APP_DATA"] = _appData;
            start.Environment["LC_ALL"] = "C";
            using var process = Process.Start(start);
            var output = process.StandardOutput.ReadToEndAsync();
            var error = process.StandardError.ReadToEndAsync();
            // After two minutes the whole process tree is killed; the later exit-code assert then
            // fails and prints everything that was captured.
            if (!process.WaitForExit(120000))
            {
                process.Kill(true);
            }

            await process.WaitForExitAsync();
            Assert.True(process.ExitCode == 0, $"The program ended with {process.ExitCode}:\n{await output}\n{await error}");
            // Stdout comes before stderr, so Shown finds the printed titles even when log lines
            // follow them.
            return await output + await error;
        }

        /// <summary>
        /// The page and view model the program printed under the title.
        /// </summary>
        private static (string Page, string ViewModel) Shown(string output, string title)
        {
            // Only the first line equal to the title counts, and it must be followed by at least
            // three lines. For example, "Shown at start:", "page: P", "view model: V", "" gives
            // the list [page: P, view model: V, ""].
            var lines = output.Split('\n').Select(line => line.Trim()).SkipWhile(line => line != title).Skip(1).Take(3).ToList();
            Assert.True(lines.Count == 3, $"'{title}' is missing from:\n{output}");
            // Single fails if no line, or more than one line, among the three starts with the name
            // and a colon. For "page: P", the text after "page:" is cut off and trimmed, which
            // gives "P".
            string Value(string name) => lines.Single(line => line.StartsWith(name + ":")).Substring(name.Length + 1).Trim();
            return (Value("page"), Value("view model"));
        }

        /// <summary>
        /// The built file of a project of the repository, of this test's configuration.
        /// </summary>
        private static string BuiltPath(string project, string file)
        {
            var root = new DirectoryInfo(AppContext.BaseDirectory);
            // Climbs from the test's output folder to the folder holding the solution file;
            // reaching the drive root throws.
            while (!File.Exists(Path.Combine(root.FullName, "GardariaEmployee.sln")))
            {
                root = root.Parent ?? throw new InvalidOperationException("The repository root is not above " + AppContext.BaseDirectory);
            }

            // Using the test's own configuration, such as Debug, means the test runs the programs
            // built alongside it, which must be built first.
            var configuration = typeof(StartAndSignInTests).Assembly.GetCustomAttribute<AssemblyConfigurationAttribute>().Configuration;
            return Path.Combine(root.FullName, project, "bin", configuration, "net10.0", file);
        }
    }
}
